/*
 * Holds the shared localization table and the list of registered localizers. Each localizer is
 * refreshed once when it registers and again every time CurLanguage is set. A lookup takes the
 * stored definition for an ID and returns the string for the current language.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本地化管理器类
/// 整个套路是这样的，当我们改变语言系统的时候，遍历已注册的本地化组件，调用他们的本地化语系改变事件回调函数，从而完成语系改变
/// </summary>
public class LocalizationManager {
    /// <summary>
    /// Created eagerly as the single instance that every localizer registers with.
    /// </summary>
    public static readonly LocalizationManager Instance = new LocalizationManager();

    /// <summary>
    /// 本地化语言系统
    /// </summary>
    private SystemLanguage _CurLanguage;

    /// <summary>
    /// 维护一个所有本地化组件的集合，当语言改变时，调用本地化组件的语言改变事件
    /// </summary>
    private List<ILocalizer> _LocalizerList = new List<ILocalizer>();

    /// <summary>
    /// 本地化字符串表
    /// </summary>
    private Dictionary<int, GameDef.LocalizationDefine> _LocalizationDic = new Dictionary<int, GameDef.LocalizationDefine>();

    /// <summary>
    /// 本地化语系属性,开放一个外部接口，可以使用该类的量直接设置语言
    /// 我们可以随时修改语言，修改语言后，调用语言改变事件的回调函数
    /// </summary>
    public SystemLanguage CurLanguage {
        get { return _CurLanguage; }

        // Setting the same language again still refreshes every registered localizer.
        set {
            _CurLanguage = value;
            OnLanguageChanged();
        }
    }

    /// <summary>
    /// 添加一个本地化组件
    /// </summary>
    /// <param name="localizer"></param>
    public void Register(ILocalizer localizer) {
        //先调用一次语言设置回调函数
        localizer.OnLanguageChanged();

        //然后再添加到本地化管理类的管理集合中
        _LocalizerList.Add(localizer);
    }

    /// <summary>
    /// 遍历所有的本地化组件，调用组件的本地化回调事件
    /// </summary>
    private void OnLanguageChanged() {
        foreach (ILocalizer localizerObj in _LocalizerList) {
            localizerObj.OnLanguageChanged();
        }
    }

    /// <summary>
    /// 向字符串表中添加一条语言定义
    /// </summary>
    /// <param name="define">一条本地化定义</param>
    public void AddLocalizationDefie(GameDef.LocalizationDefine define) {
        // Dictionary.Add throws on a duplicate key, so each definition ID may be added only once.
        _LocalizationDic.Add(define.ID, define);
    }

    /// <summary>
    /// 获得相应语系下对应ID的语言字符串
    /// </summary>
    /// <param name="id">本地化ID</param>
    /// <returns>对应本地化ID的语言字符串</returns>
	public string GetCurLocal(int id) {
        GameDef.LocalizationDefine define = null;
        string buffer = null;

        if (_LocalizationDic.TryGetValue(id, out define)) {
            // Chinese and ChineseTraditional both use the traditional string; any other language,
            // including the field's zero value before CurLanguage is set, falls back to English.
            switch (CurLanguage) {
                case SystemLanguage.English:
                    buffer = define.English;
                    break;
                case SystemLanguage.ChineseSimplified:
                    buffer = define.ChineseSimplified;
                    break;
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseTraditional:
                    buffer = define.ChineseTraditional;
                    break;
                default:
                    buffer = define.English;
                    break;
            }

            return buffer;
        }

        // An unknown ID returns a fixed marker string instead of null, so the missing entry shows
        // up on screen.
        return "^_^";
    }
}
