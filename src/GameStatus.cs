/// <summary>
/// Lists the four states a game can be in: run, stop, special and over.
/// </summary>
public enum GameStatus {run,stop,special,over }
