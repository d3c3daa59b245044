namespace ZenveVik.Platform {

	/// <summary>
	/// One achievement under the id each store knows it by.
	/// </summary>
	public struct PlatformAchievement {
		public string steamId;
		public string originId;
		public string gogId;

		public string description;
	}
}
