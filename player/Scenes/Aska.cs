using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>Only the frame: the header's hints are all this stage's code uses.</summary>
        [Scene("ASKA")]
        static void Aska() => StageFrame();
    }
}
