using UnityEngine.UI;

/// <summary>
/// 图片本地化类
/// </summary>
public class ImageLocalizer : ILocalizer {
    /// <summary>
    /// 内部维护一个图片组件
    /// </summary>
    private Image _Image;

    /// <summary>
    /// 该图片组件的本地化ID
    /// </summary>
    private int _LocalizerID;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="image"></param>
    /// <param name="localizerID"></param>
    public ImageLocalizer(Image image, int localizerID) {
        _Image = image;
        _LocalizerID = localizerID;
    }

    #region ILocalizer Implementation
    /// <summary>
    /// 本地化语系改变事件回调函数
    /// </summary>
    public void OnLanguageChanged() {
        //查找本地化字符串表，以相应ID的字符串作为精灵名，取得精灵后赋值给图片组件
        _Image.sprite = SpriteManager.Instance.GetSprite(LocalizationManager.Instance.GetCurLocal(_LocalizerID));
    }
    #endregion

    #region Public Method
    /// <summary>
    /// Takes effect at once rather than waiting for the next language change.
    /// </summary>
    public void ChangeLocalID(int id) {
        _LocalizerID = id;
        OnLanguageChanged();
    }
    #endregion
}
