/// <summary>
/// The scenes of the build, as the scene files would make them.
/// </summary>
public static partial class Scenes
{
    public static void Build(int scene)
    {
        switch (scene)
        {
            case 0:
                MainMenu();
                break;
            case 1:
                Arena();
                break;
            case 2:
            case 5:
                Tutorial();
                break;
            case 3:
                OtherMainMenu();
                break;
        }
    }
}
