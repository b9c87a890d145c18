/*
 * Pairs a task description with whether it has been achieved.
 */
using UnityEngine;

public class LevelTask
{
    public string description;
    public bool achieved;

    public LevelTask(string desc, bool ach)
    {
        description = desc;
        achieved = ach;
    }

}
