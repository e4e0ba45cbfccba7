/*
 * Callback for a cell button click that passes an integer value.
 */
namespace EnhancedScrollerDemos.CellEvents
{
	public delegate void CellButtonIntegerClickedDelegate(int value);
}
