/*
 * Carries the reloaded configuration object to handlers of the cache's update event.
 */
namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
	using System;

	public class KB4UCConfigUpdatedEventArgs : EventArgs
	{

		public KB4UCConfig Kb4UcConfig { get; set; } = new KB4UCConfig();

		public KB4UCConfigUpdatedEventArgs(KB4UCConfig kb4UcConfig)
		{
			Kb4UcConfig = kb4UcConfig;
		}
	}
}
