/*
 * Defines row types for three data tables, with one manager for each table. Each row returns its
 * integer ID through Key. Each manager passes its row type and itself to the generic TableManager
 * and gives the table name through TableName.
 */
using UnityEngine;

public class Achievement : ITableItem
{
    public int ID;
    public string Achievementdescription;
    public string AchievementAward;
    public int AwardNumber;
    public string AchievementLength;
    public int Key()
    {
        return ID;
    }
}

public class AchievementManager : TableManager<Achievement, AchievementManager>
{
    public override string TableName()
    {
        return "achievement";
    }
}


public class Packege : ITableItem
{
    public int ID;
    public byte Mu;
    public string Picture;
    public int Key()
    {
        return ID;
    }
}

public class PackageManager : TableManager<Packege, PackageManager>
{
    public override string TableName()
    {
        return "Package";
    }
}


public class Tasks : ITableItem
{
    public int ID;
    public string Describe;
    public string Reward;
    public int RewradNum;
    public int Key()
    {
        return ID;
    }
}

public class TaskManager : TableManager<Tasks, TaskManager>
{
    public override string TableName()
    {
        return "Tasks";
    }
}
