/*
 * Wraps a seeded System.Random and remembers the last value drawn, so a caller can match it later
 * with CheckLast. The static helpers fall back to Unity's global Random when no instance is given.
 */
using UnityEngine;
public class FTKRandom
{
	public System.Random m_Random;

	int m_LastRandom;

	public FTKRandom()
	{
		System.Random r = new System.Random();
		int seed = r.Next();
		m_Random = new System.Random(seed);
		m_LastRandom = 0;
	}

	public FTKRandom(int _seed)
	{
		m_Random = new System.Random(_seed);
		m_LastRandom = 0;
	}

	public int LastRandom()
	{
		return m_LastRandom;
	}

	public float NextFloat()
	{
		float ret = (float)(m_Random.NextDouble());
		// The float draw is stored scaled to the int range, so 0.5 becomes 1073741824.
		m_LastRandom = (int)(ret * int.MaxValue);
		return ret;
	}

	public int Next()
	{
		m_LastRandom = m_Random.Next();
		return m_LastRandom;
	}

	// result bounded between _min and _max inclusive of both
	public int Next(int _min, int _max)
	{
		float r = NextFloat();
		int ret = _min + (int)(r * (_max - _min + 1));
		// Casting the double to float can round up to 1.0, which would give _max + 1, so the
		// result is clamped; Next(1, 6) maps r = 0.5 to 4.
		return (ret > _max && _max >= _min) ? _max : ret;
	}

	public int Range(int _min, int _maxPlusOne)
	{
		return Next(_min, _maxPlusOne - 1);
	}

	public bool CheckLast(int _last)
	{
		return _last == m_LastRandom;
	}

	static public float NextFloat(FTKRandom _r)
	{
		if(_r != null)
		{
			return _r.NextFloat();
		}
		return Random.value;
	}

	static public int Range(FTKRandom _r, int _min, int _maxPlusOne)
	{
		if(_r != null)
			return _r.Range(_min, _maxPlusOne);
		return Random.Range(_min, _maxPlusOne);
	}
}
