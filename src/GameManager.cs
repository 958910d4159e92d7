/// <summary>
/// Game-wide settings: the current level and the length of the panel animations.
/// </summary>
public class GameManager
{
    public static int cur_level = 1;
    public static float sceneAnimTime = 0.3f;
}
