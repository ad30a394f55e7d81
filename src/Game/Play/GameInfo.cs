/// <summary>
/// Keeps the current scene in static state; each assignment to CurrentScene first moves the old
/// value into PreviousScene.
/// </summary>
public class GameInfo {
    private static SceneName mCurrentScene = SceneName.None;
    public static SceneName PreviousScene { get; private set; } = SceneName.None;
    public static SceneName CurrentScene {
        get {
            return mCurrentScene;
        }
        set {
            PreviousScene = mCurrentScene;
            mCurrentScene = value;
        }
    }

}
