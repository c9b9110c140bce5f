namespace MivoDor
{
	/// <summary>
	/// Notification keys.
	/// </summary>
	public static class NotificationKeys
	{
		/// <summary>
		/// The area key.
		/// </summary>
		public static string Area = "area";
		/// <summary>
		/// The battle info key.
		/// </summary>
		public static string BattleInfo = "battleInfo";
		/// <summary>
		/// The bestiary key.
		/// </summary>
		public static string Bestiary = "bestiary";
		/// <summary>
		/// The inventory key.
		/// </summary>
		public static string Inventory = "inventory";
		/// <summary>
		/// The player group key.
		/// </summary>
		public static string PlayerGroup = "playerGroup";
		/// <summary>
		/// The quest key.
		/// </summary>
		public static string Quest = "quest";
		/// <summary>
		/// The quest task key.
		/// </summary>
		public static string QuestTask = "questTask";
	}
}
