/*
 * Callbacks for an object whose text follows a language change or a chosen local ID.
 */
using UnityEngine;

public interface ILocalizer
{
	void OnLanguageChanged();
	void ChangeLocalID( int id );
}
