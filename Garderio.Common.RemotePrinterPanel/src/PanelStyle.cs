namespace Garderio.Common.RemotePrinterPanel
{
	/// <summary>
	/// The LCD layouts the panel can show; its lookup tables are indexed by these values.
	/// Text and CText are the names the printer's LCD types use for the same two panels.
	/// </summary>
	public enum PanelStyle
	{
		TwoLine = 0,
		FourLine = 1,
		Text = TwoLine,
		CText = FourLine
	}

	/// <summary>
	/// Size of the LCD text, in the order of the matrix control's sizes.
	/// </summary>
	public enum TextSize
	{
		Small,
		Medium,
		Large
	}
}
