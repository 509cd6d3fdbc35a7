/*
 * Checks FTKRandom: equal seeds give equal sequences, Next(min, max) reaches both bounds, and
 * Range never returns its top, with or without a generator.
 */
using Xunit;

public class FTKRandomTests
{
    [Fact]
    public void SameSeedGivesSameSequence()
    {
        FTKRandom a = new FTKRandom(42);
        FTKRandom b = new FTKRandom(42);
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(a.Next(), b.Next());
            Assert.Equal(a.NextFloat(), b.NextFloat());
        }
        Assert.True(b.CheckLast(a.LastRandom()));
    }

    [Fact]
    public void NextReachesBothEndsAndRangeLeavesOutItsTop()
    {
        FTKRandom r = new FTKRandom(7);
        bool low = false, high = false, top = false;
        for (int i = 0; i < 2000; i++)
        {
            int n = r.Next(2, 4);
            Assert.InRange(n, 2, 4);
            low |= n == 2;
            high |= n == 4;
            // Over 2000 draws both ends of Next(2, 4) are expected to turn up, while Range must
            // never give 3.
            top |= FTKRandom.Range(r, 0, 3) == 3;
            Assert.InRange(FTKRandom.Range(null, 0, 3), 0, 2);
        }
        Assert.True(low && high);
        Assert.False(top);
    }
}
