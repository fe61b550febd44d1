//Touch state of the level being played, shared by the gameplay scripts
public class GameData {

    static GameData mInstance;
    public bool isNodeSelected, isTouched;

    public static GameData getInstance()
    {
        if (mInstance == null)
            mInstance = new GameData();
        return mInstance;
    }
}
