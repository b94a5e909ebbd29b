/*
 * Attaches a localizer to a UI object, choosing Text over Image, and registers it with the
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI本地化组件，根据物体上的文本或图片组件创建相应的本地化对象
/// </summary>
public class UILocalizer : MonoBehaviour {
    public int LocalizerID;

    private ILocalizer _Localizer;

    private void Awake() {
        Text text = GetComponent<Text>();
        if (text != null) {
            _Localizer = new TextLocalizer(text, LocalizerID);
            LocalizationManager.Instance.Register(_Localizer);
            return;
        }

        Image image = GetComponent<Image>();
        if (image != null) {
            _Localizer = new ImageLocalizer(image, LocalizerID);
            LocalizationManager.Instance.Register(_Localizer);
            return;
        }
    }

    /// <summary>
    /// Needs Awake to have found a Text or an Image; otherwise _Localizer is null and this call
    /// throws.
    /// </summary>
    public void Apply(int id) {
        LocalizerID = id;
        _Localizer.ChangeLocalID(id);
    }
}
