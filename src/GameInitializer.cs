/*
 * Starts a global Task on Awake that waits for GlobalConfig.LoadDataConfig, loads the player's
 * save, caps the frame rate at 30 and sets the language. The saved language is used unless it is
 * Unknown, in which case the system language is used.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LCFramwork;

//游戏数据和框架初始化
[DisallowMultipleComponent]
public class GameInitializer : MonoBehaviour
{
    public static GameInitializer Instance;
    public Task InitTask;

    public void Awake()
    {
        Instance = this;
        InitTask = new Task(Init(), Task.Type.Global, true);
    }

    public IEnumerator Init()
    {
        yield return GlobalConfig.LoadDataConfig();

        PlayerSys.Instance.LoadArchieve();

        Application.targetFrameRate = 30;

        if (PlayerSys.Instance.CurLanguage == SystemLanguage.Unknown)
            LocalizationManager.Instance.CurLanguage = Application.systemLanguage;
        else
            LocalizationManager.Instance.CurLanguage = PlayerSys.Instance.CurLanguage;
    }
}
