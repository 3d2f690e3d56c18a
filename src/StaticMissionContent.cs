using System;

/// <summary>
/// The missions of the game, read from Resources/Data/missions.json.
/// </summary>
[Serializable]
public class StaticMissionContent
{
    [Serializable]
    public class Mission
    {
        /// <summary>
        /// "boss", "killAll", "protect" or "timeLimit".
        /// </summary>
        public string type;
        /// <summary>
        /// The scene that plays it.
        /// </summary>
        public string scen;
    }

    public Mission[] missions;
}
