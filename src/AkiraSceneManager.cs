/// <summary>
/// Akira100Percent plays the same game as Yasumura; the shared animation scripts reach it by the
/// scene's name.
/// </summary>
public class AkiraSceneManager : YasumuraSceneManager {
}
