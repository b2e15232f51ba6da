namespace NorvaVia {

	/// <summary>
	/// The kinds of gun a GunController can select between.
	/// </summary>
	public enum GunType {
		Pistol,
		Rifle
	}
}
