/*
 * Runs the start screen. Awake caches the scene objects and wires every button. Start matches the
 * phonograph's animation and its music-note particles to the saved music setting, then spawns the
 * two player models with their weapons. The handlers open the level, coin, VIP and about panels or
 * toggle music. The music flag on AudioControl is the shared state that Start reads and MusicEvent
 * flips.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartSceneUI : MonoBehaviour
{
    public static StartSceneUI Instance;
    /// <summary>
    /// EmissionModule is a struct that still drives its particle system, so setting enabled on this
    /// cached copy starts or stops the notes.
    /// </summary>
    ParticleSystem.EmissionModule Emission;
    Animator Phonograph;
    GameObject LeftRole_;
    GameObject RightRole_;
    GameObject AboutPanel_;
    public LevelPanel LevelPanel_;
    private void Awake()
    {
        Instance = this;
        LeftRole_ = transform.Find("2D/Roles/LeftRole").gameObject;
        RightRole_ = transform.Find("2D/Roles/RightRole").gameObject;
        AboutPanel_ = transform.Find("Canvas/AboutPanel").gameObject;
        // The about panel starts hidden; only the about and close buttons change it.
        AboutPanel_.SetActive(false);
        Emission = transform.Find("WorldCanvas/Phonograph/MusicNote").GetComponent<ParticleSystem>().emission;
        Phonograph = transform.Find("WorldCanvas/Phonograph/Phonograph_Prop").GetComponent<Animator>();
        Utility.AddButtonListener(transform.Find("WorldCanvas/LevelButton"), OnPlayBtnClick);
        Utility.AddButtonListener(transform.Find("WorldCanvas/BuyButton"), OnBuyCoinBtnClick);
        Utility.AddButtonListener(transform.Find("Canvas/AboutButton"), OnAboutBtnClick);
        Utility.AddButtonListener(transform.Find("Canvas/AboutPanel/CloseBtn"), HideAboutPanle);
        Utility.AddButtonListener(transform.Find("WorldCanvas/Phonograph/Phonograph_Prop"), MusicEvent);
        Utility.AddButtonListener(transform.Find("WorldCanvas/Vip"), ShowVipPanel);
        LevelPanel_ = new LevelPanel(transform.Find("Canvas/LevelSelectPanel"));      
    }

    void Start ()
    {
        // Same width rule as Ready.Start: 6.4 divided by width/height, so a 1080x1920 screen gets
        // a size of about 11.38.
        Camera.main.orthographicSize = 6.4f / ((float)Screen.width / Screen.height);
        // Unlike Ready.Start, the Login track is requested whenever music is on, without checking
        // which track is already playing.
        if (AudioControl.Instance.IsPlayMusic)
        {
            Emission.enabled = true;
            Phonograph.Play("Phonograph_On");
            AudioControl.Instance.PlayMusic(AudioControl.MusicType.Login, true);
        }
        else
        {
            Emission.enabled = false;
            Phonograph.Play("Phonograph_Off");
        }
        GameDef.RoleGroupDefine roleGroupDefine = GlobalConfig.GetProtoRoleGroupByID(PlayerSys.Instance.GetNowRoleGroupId());
        GameDef.WeaponGroupDefine weaponGroupDefine = GlobalConfig.GetProtoWeaponGroupDefineById(PlayerSys.Instance.GetNowWeaponGroupId());
        // Models are spawned once here without clearing the parents first, unlike
        // Ready.InitPlayer; the gun goes on the GunPos bone, which each role prefab must contain.
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Roles/Model/" + GlobalConfig.GetProtoRoleById(roleGroupDefine.LeftID).PlayerResource));
        Utility.AddChild(LeftRole_, go, false);
        GameObject gun = GameObject.Instantiate(Resources.Load<GameObject>("Roles/Gun/" + GlobalConfig.GetProtoWeaponDefineById(weaponGroupDefine.LeftID).WeaponResource));
        Utility.AddChild(go.transform.Find("root/bone_spine/bone_armR/bone_arm02R/GunPos").gameObject, gun, false);
        go.GetComponent<RoleModelDefine>().Animatior.Play(Def.AnimationName.STANDARD);
        go = GameObject.Instantiate(Resources.Load<GameObject>("Roles/Model/" + GlobalConfig.GetProtoRoleById(roleGroupDefine.RightID).PlayerResource));
        Utility.AddChild(RightRole_, go, false);
        gun = GameObject.Instantiate(Resources.Load<GameObject>("Roles/Gun/" + GlobalConfig.GetProtoWeaponDefineById(weaponGroupDefine.RightID).WeaponResource));
        Utility.AddChild(go.transform.Find("root/bone_spine/bone_armR/bone_arm02R/GunPos").gameObject, gun, false);
        go.GetComponent<RoleModelDefine>().Animatior.Play(Def.AnimationName.STANDARD);

        Global.Instance.SetEnergyActive(false);
    }
    /// <summary>
    /// Toggles music. The flag, the particles, the phonograph clip and the playback change
    /// together, so the prop mirrors the setting.
    /// </summary>
    void MusicEvent()
    {
        if (AudioControl.Instance.IsPlayMusic)
        {
            Emission.enabled = false;
            Phonograph.Play("Phonograph_Off");
            AudioControl.Instance.IsPlayMusic = false;
            AudioControl.Instance.StopMusic();
        }
        else
        {
            Emission.enabled = true;
            Phonograph.Play("Phonograph_On");
            AudioControl.Instance.IsPlayMusic = true;
            AudioControl.Instance.PlayMusic(AudioControl.MusicType.Login, true);
        }
    }

    void OnPlayBtnClick()
    {
        AudioControl.Instance.PlaySound(AudioControl.SounType.Level);
        LevelPanel_.ShowLevelPanel();
    }
    void OnAboutBtnClick()
    {
        AboutPanel_.SetActive(true);
    }

    void HideAboutPanle()
    {
        AboutPanel_.SetActive(false);
    }

    void OnBuyCoinBtnClick()
    {
        AudioControl.Instance.PlaySound(AudioControl.SounType.Store);
        // Uses Unity's Debug directly, so this line is written whatever Debugger's switch says.
        Debug.Log("AllChargeCoinNum:" + PlayerSys.Instance.GetAllChargeCoinNum());
        Global.Instance.CoinPanel_.ShowCoinPanel();
    }

    void ShowVipPanel()
    {
        Global.Instance.VipPanel_.ShowVip();
    }
}
