using System;

namespace Pelnelin
{
	public static class DalDay
	{
		/// <summary>
		/// The local date on which the game started, noted by Init.
		/// </summary>
		public static DateTime StartDay { get; private set; }

		public static void Init()
		{
			StartDay = DateTime.Today;
		}
	}
}
