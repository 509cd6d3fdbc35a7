namespace GridEditor
{
    public class FTK_statisticDB
    {
    }
}
