/*
 * Holds the team level statically. The Players overload rebuilds each player's PlayerProptery from
 * base stats, takes the highest lv with a floor of 1, persists it, updates TeamLevelText, and from
 * level 5 starts rank reporting. The int overload only ever raises the level, adding 30 energy on
 * a raise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamLevelManager : MonoBehaviour
{    
    public static int teamLevel;
    public static int teamFight;

    static int level = 0;
    

    public static void Init()
    {
    }

    public static void SetTeamLevel(Players[] players)
    {
        level = 0;
        teamFight = 0;
        foreach (Players playe in players)
        {
            playe.player = new PlayerProptery(playe.character,
                playe.baseStr, playe.baseAgi,
                playe.baseMag, playe.baseSta, 
                false);
            if (playe.player.lv > level)
            {
                level = playe.player.lv;
            }
        }
        teamLevel = level;
        // An empty array, or players all at level 0 or below, still yields 1.
        if(teamLevel <= 1 )
            teamLevel = 1;
        TactilePlayerData.SetInt("TeamLevel", teamLevel);        
        GameObject levelText = GameObject.Find("TeamLevelText");
        if(levelText)
            levelText.GetComponent<Text>().text = (teamLevel).ToString();

        AnalyseUtil.levelUp();

        if (teamLevel >= 5)
        {
            HttpData.instance.startReportRankPower();
        }
    }

    public static void SetTeamLevel(int level)
    {
        if (teamLevel < level)
        {
            teamLevel = level;

            DataRead.getInstance().getOtherDataManager().EnergyUpData.addValue(30, false);
        }
        // Persists even when the level did not rise.
        TactilePlayerData.SetInt("TeamLevel", teamLevel);
    }
    public static int getTeamLevel()
    {
        return TactilePlayerData.GetInt("TeamLevel", 1);
    }
}
