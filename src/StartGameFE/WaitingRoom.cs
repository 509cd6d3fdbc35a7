namespace StartGameFE
{
    public class WaitingRoom : uiScreen
    {
        public void RefreshPlayerList(int[] _photonIDs, string[] _playerNames, bool[] _included)
        {
        }
    }
}
