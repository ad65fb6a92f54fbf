/*
 * Serializable record for one recommendation entry; its field names match the JSON keys
 * JsonUtility reads.
 */
using System;

[Serializable]
public struct tool
{
    public string title;
    public string link;
    public string logo;
    public string category;
    public string description;
}
