//Level data of the game, one instance for the whole game
public class LevelData1 {

    static LevelData1 mInstance;

    public static LevelData1 getInstance()
    {
        if (mInstance == null)
            mInstance = new LevelData1();
        return mInstance;
    }
}
