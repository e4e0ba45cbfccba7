/*
 * Callback for a cell button click that passes a string value.
 */
namespace EnhancedScrollerDemos.CellEvents
{
	public delegate void CellButtonTextClickedDelegate(string value);
}
