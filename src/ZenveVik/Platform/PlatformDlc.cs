/*
 * Per-DLC identifiers for each store; as a struct, assigning or passing it copies every field.
 */
namespace ZenveVik.Platform {

	public struct PlatformDlc {
		public string name;
		public uint steamAppDlcId;
		public string steamUrlStore;

		public ulong gogProductId;
		public string gogLinuxFilePath;

		public string originEntitlementTag;

		public bool hasInEditor;
	}
}
