using UnityEngine.UI;
using static Scene;

/// <summary>The first scene: the loading text, whose script asks for the Main scene.</summary>
public static class LoadingScene
{
    public static void Build()
    {
        Loading loading = Make<Loading>("Loading");
        loading.loadingText = Make<Text>("loadingText", loading);
    }
}
