/// <summary>
/// The game's scenes; each is loaded by its name, ToString().
/// </summary>
public enum Scenes { SplashScreen, MainMenu, LevelSelection, GamePlay }
