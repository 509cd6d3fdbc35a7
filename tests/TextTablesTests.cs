/*
 * Checks the text tables. A row looked up by enum id and by string id is the same object. Unknown
 * ids give null from GetRow and GetGenRow. FTKHub.Localized returns the English text, or the id
 * itself when the row is unknown.
 */
using System;
using Google2u;
using Xunit;

public class TextTablesTests
{
    [Fact]
    public void RowsByIdAndNameGiveTheirEnglishText()
    {
        TextMenuRow row = TextMenu.Instance.GetRow(TextMenu.rowIds.STR_buttonLoadGame);
        Assert.Equal("STR_buttonLoadGame", row._ID);
        Assert.Equal("Load Game", row._EN);
        Assert.Same(row, TextMenu.Instance.GetRow("STR_buttonLoadGame"));
        Assert.Equal("Help Safe Camp Detail", TextInfo.Instance.GetRow("STR_helpSafeCampDetail")._EN);
        Assert.Null(TextMenu.Instance.GetRow("STR_noSuchRow"));
        Assert.Null(TextInfo.Instance.GetGenRow("STR_noSuchRow"));
        Assert.Equal("+5 Life", string.Format(FTKHub.Localized<TextMenu>("STR_rewardLife"), 5));
        Assert.Equal("XP", FTKHub.Localized<TextInfo>("STR_xp"));
        Assert.Equal("STR_noSuchRow", FTKHub.Localized<TextMenu>("STR_noSuchRow"));
    }

    [Fact]
    public void EveryIdHasItsRowAtItsIndex()
    {
        Assert.Equal(702, TextMenu.Instance.Rows.Count);
        Assert.Equal(666, TextInfo.Instance.Rows.Count);
        foreach (TextMenu.rowIds id in Enum.GetValues<TextMenu.rowIds>())
        {
            // Rows is indexed by the enum's numeric value, so each value must match its row's
            // position.
            Assert.Equal(id.ToString(), TextMenu.Instance.Rows[(int)id]._ID);
        }
        foreach (TextInfo.rowIds id in Enum.GetValues<TextInfo.rowIds>())
        {
            Assert.Equal(id.ToString(), TextInfo.Instance.Rows[(int)id]._ID);
        }
    }
}
