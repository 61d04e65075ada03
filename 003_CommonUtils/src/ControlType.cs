/*
 * The value editors that MultipleControl can show, one panel each.
 */
namespace CommonUtils
{
	/// <summary>
	/// Selects which input MultipleControl shows and reads its Value from.
	/// </summary>
	public enum ControlType
	{
		EditBox,
		ComboBox,
		EditComboBox,
		DatePicker,
		TimePicker,
		DateTimePicker
	}
}
