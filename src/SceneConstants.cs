/// <summary>
/// Holds scene name strings that GameSceneHeaderManager compares with the active scene and that
/// SceneTransitionManager passes to SceneManager.LoadScene. It also holds a stage title and
/// PlayerPrefs keys for the clear count and per-stage clear flags.
/// </summary>
public class SceneConstants
{
	/// <summary>
	/// Values must match the scene names in the build exactly, since scenes are compared and loaded
	/// by these strings.
	/// </summary>
	public static string TITLE_SCENE_NAME = "Title";
	public static string STAGE_SELECT_SCENE_NAME = "StageSelect";
	public static string SENTENCE_SPRING_SCENE_NAME = "SentenceSpring";
	public static string MOUNTAIN_CHERRY_SCENE_NAME = "MountainCherry";
	public static string MOUNTAIN_CHERRY_SCENE_NAME2 = "MountainCherry2";
	public static string INSTA_INOUE_SCENE_NAME = "InstaInoue";
	public static string SAKAGUTI_SCENE_NAME = "Sakaguti";
	public static string HOTEL_SCENE_NAME = "Hotel";
	public static string NARUMIYA_SCENE_NAME = "Narumiya";
	public static string ASKA_SCENE_NAME = "ASKA";
	public static string TOYOTAGIIN_NAME = "Toyotagiin";
	public static string HUKUYAMA_SCENE_NAME = "Hukuyama";
	public static string KEISUKE_SCENE_NAME = "Keisuke";
	public static string MISSILE_SCENE_NAME = "Missile";
	public static string NASUD_SCENE_NAME = "NasuD";
	public static string OBOKATA_SCENE_NAME = "Obokata";
	public static string STALKER_SCENE_NAME = "Stalker";
	public static string SAMURA_SCENE_NAME = "Samura";
	public static string MATUI_SCENE_NAME = "Matui";
	public static string YASUMURA_SCENE_NAME = "Yasumura";
	public static string AKIRA_SCENE_NAME = "Akira100Percent";

	// 山塩ステージのタイトル文言
	public static string MOUNTAIN_CHERRY_TITLE = "不倫現場から脱出せよ！";

	// クリア数のPlayerPrefsのキー
	public static string CLEAR_COUNT = "clearcount";

	/// <summary>
	/// These clear-flag keys are separate from the hint-grade keys written in
	/// GameSceneHeaderManager, so a stage's clear state and its hint grade are stored
	/// independently.
	/// </summary>
	public static string YAMASIO_CLEAR_FLAG         = "yamasio_clear";
	public static string INOUE_CLEAR_FLAG           = "inoue_clear";
	public static string MATUI_CLEAR_FLAG           = "matui_clear";
	public static string YASUMURA_CLEAR_FLAG        = "yasumura_clear";
	public static string SAKAGUTI_CLEAR_FLAG        = "sakaguti_clear";
	public static string YAMASIO2_CLEAR_FLAG        = "yamasio2_clear";
	public static string TOYODA_CLEAR_FLAG          = "toyoda_clear";
	public static string AKIRA_CLEAR_FLAG           = "akira_clear";
	public static string INOUE2_CLEAR_FLAG			= "inoue2_clear";
	public static string ASKA_CLEAR_FLAG			= "aska_clear";
}
