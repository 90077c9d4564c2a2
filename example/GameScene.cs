// The host's part: the game scene.
public static class GameScene
{
    public static void Build()
    {
    }
}
