/*
 * Callback that passes a bool for a change in selection state.
 */
namespace EnhancedScrollerDemos.SelectionDemo
{
	public delegate void SelectedChangedDelegate(bool val);
}
