/// <summary>
/// A callback contract with one method, FocusSlotAnimateInterrupt, which takes no arguments and
/// returns nothing.
/// </summary>
public interface IFocusSlotCallBack
{
    void FocusSlotAnimateInterrupt();
}
