/*
 * Keeps one UI Text in step with the localization table, re-reading the string for its ID after
 * every language change or ID change.
 */
using UnityEngine.UI;

/// <summary>
/// 文本本地化类
/// </summary>
public class TextLocalizer : ILocalizer {
    /// <summary>
    /// 内部维护一个文本组件
    /// </summary>
    private Text _Text;

    /// <summary>
    /// 该文本组件的本地化ID
    /// </summary>
    private int _LocalizerID;

    public TextLocalizer(Text text, int localizerID) {
        _Text = text;
        _LocalizerID = localizerID;
    }

    #region ILocalizer Implementation
    /// <summary>
    /// 本地化语系改变事件回调函数
    /// </summary>
    public void OnLanguageChanged() {
        //查找本地化字符串表，获得相应ID的字符串，然后赋值给文本组件的Text
        _Text.text = LocalizationManager.Instance.GetCurLocal(_LocalizerID);
    }
    #endregion

    #region Public Method
    /// <summary>
    /// Swaps the ID and refreshes at once, so the Text shows the new entry without waiting for a
    /// language change.
    /// </summary>
    public void ChangeLocalID(int id) {
        _LocalizerID = id;
        OnLanguageChanged();
    }
    #endregion
}
