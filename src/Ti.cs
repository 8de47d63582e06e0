/// <summary>
/// Imported by LotteryDrawItem, LotteryDrawPopWinControl, MagicIcon and UserData; holds no type.
/// </summary>
namespace Ti
{
}
