using System.Collections.Generic;
using System.Xml;

// Player levels: the experience each level starts at, and what each level allows.
// levelExp:        <levels><level id="1" exp="0"/><level id="2" exp="100"/>...</levels>   (exp: total experience the level starts at)
// levelConstraint: <levels><level id="1" maxBulletType="1" effects="" description="..."/>...</levels>
//   maxBulletType: highest bullet type the level may choose; effects: comma list of launcher effects enabled (1 = fast launch).
public class LevelConstraint
{
	public class Level
	{
		public int id;
		public int exp;
		public int maxBulletType = 1;
		public int[] effects = new int[0];
		public string description = string.Empty;
	}

	public static readonly LevelConstraint instance = new LevelConstraint();

	// A level with no constraint row allows nothing beyond the first bullet type.
	private static readonly Level s_none = new Level();
	private readonly List<Level> m_levels = new List<Level>();

	public void initliaze(XmlDocument levelConstraint, XmlDocument levelExp)
	{
		m_levels.Clear();
		foreach (XmlElement e in levels(levelExp))
		{
			m_levels.Add(new Level { id = int.Parse(e.GetAttribute("id")), exp = int.Parse(e.GetAttribute("exp")) });
		}
		m_levels.Sort((a, b) => a.exp.CompareTo(b.exp));
		foreach (XmlElement e in levels(levelConstraint))
		{
			Level level = find(int.Parse(e.GetAttribute("id")));
			if (level == null)
			{
				continue;
			}
			if (e.HasAttribute("maxBulletType"))
			{
				level.maxBulletType = int.Parse(e.GetAttribute("maxBulletType"));
			}
			level.effects = System.Array.ConvertAll(e.GetAttribute("effects").Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries), int.Parse);
			level.description = e.GetAttribute("description");
		}
	}

	public Level getConstraint(int levelID)
	{
		return find(levelID) ?? s_none;
	}

	// The highest level whose start is reached; 0 when none is.
	public int getLevelByExp(int exp)
	{
		int index = indexOf(exp);
		return index < 0 ? 0 : m_levels[index].id;
	}

	// Fraction of the way from this level's start to the next one's; 1 at the highest level.
	public float getPercentOfThisLevel(int exp, out bool maxLevel)
	{
		int index = indexOf(exp);
		maxLevel = index == m_levels.Count - 1;
		if (maxLevel)
		{
			return 1f;
		}
		int from = index < 0 ? 0 : m_levels[index].exp;
		return (float)(exp - from) / (m_levels[index + 1].exp - from);
	}

	// Experience still needed for the next level; 0 at the highest level.
	public int getExpDiffToNextLevel(int exp, out bool maxLevel)
	{
		int index = indexOf(exp);
		maxLevel = index == m_levels.Count - 1;
		return maxLevel ? 0 : m_levels[index + 1].exp - exp;
	}

	private int indexOf(int exp)
	{
		int index = -1;
		while (index + 1 < m_levels.Count && m_levels[index + 1].exp <= exp)
		{
			index++;
		}
		return index;
	}

	// A missing config (null) reads as no levels.
	private static IEnumerable<XmlElement> levels(XmlDocument doc)
	{
		return doc == null ? new XmlElement[0] : System.Linq.Enumerable.Cast<XmlElement>(doc.GetElementsByTagName("level"));
	}

	private Level find(int levelID)
	{
		return m_levels.Find(l => l.id == levelID);
	}
}
