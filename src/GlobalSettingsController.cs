using System;

/// <summary>
/// Settings chosen on the title and read by the game level.
/// </summary>
public class GlobalSettingsController {
    //the first three in GameModeController.gameModeTypes' order
    public enum gameEventType {cannon, hangGlider, highDive, noSelection};
    public enum gameStage {networkTraveler, blackstrap, starMine};
    public enum gameDifficulty {easy, medium, hard};

    //stays noSelection until the title picks an event
    public static gameEventType selectedEventType = gameEventType.noSelection;

    //the stage and difficulty picked on the title
    public static gameStage selectedStage;
    public static gameDifficulty selectedDifficulty;

    //storage key of the all time top score
    public const string SCORE_ALL_TIME_KEY = "score_all_time";

    //storage key of today's top score e.g "score_01_04_2015"
    public static string GetScoreTodayKey() {
        return "score_" + DateTime.Now.ToString("dd_MM_yyyy");
    }
}
