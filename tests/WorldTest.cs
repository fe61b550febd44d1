using UnityEngine;
using Xunit;

// The scripts share static state (PlayerPrefs, StaticVariables, singletons).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, empty PlayerPrefs and signed-out, unpaid phone services.
/// </summary>
public abstract class WorldTest
{
    protected WorldTest()
    {
        EngineHost.Reset();
        PhoneServices.requests.Clear();
        PhoneServices.isSignedIn = PhoneServices.isRated = PhoneServices.isPaid = false;
        StaticVariables.mGameState = eGameState.None;
        StaticVariables.isShowLevelsPage = false;
        StaticVariables.iShowNodeColor = 0;
    }

    protected static UIHandler NewUIHandler()
    {
        UIHandler ui = new GameObject("UI").AddComponent<UIHandler>();
        ui._ButtonColor = new[] { new Color(1, 0, 0), new Color(0, 1, 0) };
        return ui;
    }
}
