/// <summary>
/// Debug helper that SakagutiSceneManager aliases as udebug; nothing on it is called.
/// </summary>
public class UTIL_Debug {
}
