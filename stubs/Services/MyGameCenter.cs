// Plain stand-in for the Game Center leaderboard wrapper (MyGameCenter): reports are kept in
// memory; there is no leaderboard screen to show.
public static class MyGameCenter {
    public static long fightingCapacity;
    public static int highestLevel;

    public static void ReportFightingCapacity(long power) {
        fightingCapacity = power;
    }

    public static void ReportHighestLevel(int level) {
        highestLevel = level;
    }

    public static void ShowLeaderboard() {
        // No Game Center here: nothing is shown.
    }
}
