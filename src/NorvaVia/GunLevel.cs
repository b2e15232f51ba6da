namespace NorvaVia {

	/// <summary>
	/// Upgrade level of a gun; Gun.LoadLevel maps Level_1 to Level_5 to property indexes 0 to 4.
	/// </summary>
	public enum GunLevel {
		Level_1,
		Level_2,
		Level_3,
		Level_4,
		Level_5
	}
}
