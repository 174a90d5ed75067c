/*
 * Death count kept across scene reloads; -1 means a fresh start.
 */
using UnityEngine;

public class Global
{
    public static int numOfDeaths = -1;
}
