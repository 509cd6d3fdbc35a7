// Stands in for the game's metrics sender: the metrics are counted on this machine and not sent.
using System.Collections.Generic;

public class FTKGameStats
{
    public static FTKGameStats Inst { get; } = new FTKGameStats();

    public int m_ResumeGame;
    public readonly Dictionary<string, int> m_CustomStats = new Dictionary<string, int>();

    public void SendCustomStats(string _name, Dictionary<string, object> _values)
    {
        m_CustomStats.TryGetValue(_name, out int count);
        m_CustomStats[_name] = count + 1;
    }
}
