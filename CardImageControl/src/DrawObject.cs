namespace Garderio.Workbench
{
	/// <summary>
	/// The shape the next mouse-down on a CardImageControl creates. The applets name the same tool
	/// differently (None/Nothing, Image/Logo): those names are the same values.
	/// </summary>
	public enum DrawObject
	{
		none,
		Text,
		Rectangle,
		Picture,
		SecureId,
		None = none,
		Nothing = none,
		Image = Picture,
		Logo = Picture
	}
}
