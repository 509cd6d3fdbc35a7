// MiniHexTown imports this namespace. Its text keys (FTK.TextMisc) come with OnlineText and MiniHexStoneHero:
// declared here they would clash with Google2u.TextMisc, which MiniHexTown names plainly.
namespace FTK
{
}
