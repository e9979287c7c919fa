namespace QuadaVia.SecondChance.Authorities
{
    /// <summary>
    /// The user the agent runs for, as posted with each action.
    /// </summary>
    public class WhoAmI
    {
        public string UserGuid { get; set; }

        public string LoginName { get; set; }

        public string DisplayName { get; set; }
    }
}
