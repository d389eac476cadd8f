/*
 * Holds build settings as a ScriptableObject asset: cost, platform, level editor presence, ad
 * flags, app type, icons, store and social links, app IDs and names, and push IDs. Instance loads
 * the asset SvcData/SvcBuild from Resources on first use. In the editor only, it falls back to a
 * blank instance when that asset is absent.
 */
using UnityEngine;

public class SvcBuildRules : ScriptableObject {
  public enum ECost
  {
    Buyed,
    Free
  }
  public enum EIsLvlEdt
  {
    NotPresent,
    Greyed,
    Present
  }
  public enum EAppType
  {
    Normal,
    Free,
    FreeHD,
    HD,
  }
  public enum EPlatform
  {
    iOs,
    iOs_HD,
    Android,
    Android_HD,
    PC,
    Mac
  }

  /// <summary>
  /// The defaults describe a paid iOS build with no level editor, no discover mode and no ads.
  /// </summary>
  public ECost eTplCost = ECost.Buyed;
  public EPlatform eTplPlatform = EPlatform.iOs;
  public EPlatform ePlatformLnk = EPlatform.iOs;
  public EIsLvlEdt eIsLvlEdt = EIsLvlEdt.NotPresent;
  public bool isDiscoverMode = false;
  public bool isAdScreen = false;
  public bool isAdBtn = false;
  public EAppType eAppType = EAppType.Normal;

  public Texture2D Icon;
  public Texture2D IconHD;
  public Texture2D IconFree;
  public Texture2D IconFreeHD;

  public string lnkFacebook = string.Empty;
  public string lnkTwitter = string.Empty;

    public string lnkBuyAppIOs = string.Empty;
    public string lnkBuyAppIOsHD = string.Empty;
    public string lnkBuyAppAndroid = string.Empty;
    public string lnkBuyAppAndroidHD = string.Empty;
    public string lnkBuyAppPC = string.Empty;
    public string lnkBuyAppMac = string.Empty;

  public string appidFree = string.Empty;
  public string appidNormal = string.Empty;
  public string appidHDFree = string.Empty;
  public string appidHD = string.Empty;

  public string appnameFree = string.Empty;
  public string appnameNormal = string.Empty;
  public string appnameHDFree = string.Empty;
  public string appnameHD = string.Empty;
  
  public string pushWooshIDFree = string.Empty ;
  public string pushWooshID = string.Empty ;



  private static SvcBuildRules _instance = null;

  /// <summary>
  /// Each constructed instance records itself as the current one, so the last instance constructed
  /// is returned by Instance until it is replaced.
  /// </summary>
  private SvcBuildRules()
  {
    _instance = this;
  }

  public static SvcBuildRules Instance
  {
    get
    {
      // Outside the editor, a missing asset leaves Instance null, and the load is tried again on
      // the next access.
      if (_instance == null) 
        _instance = (SvcBuildRules)Resources.Load("SvcData/SvcBuild");
      if (_instance == null && Application.isEditor)
        _instance = (SvcBuildRules)ScriptableObject.CreateInstance("SvcBuildRules");
      return _instance;
    }
    // The setter replaces the cached instance; setting null makes the next access load again.
    set { _instance = value; }
  }
}
