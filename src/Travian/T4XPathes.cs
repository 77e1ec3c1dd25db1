namespace SOLTALIX.Travian
{
    /// <summary>
    /// XPaths into the game's pages. The "From" part names the page each one is meant for; those
    /// that start with "." are relative to the node given to the parser.
    /// </summary>
    public static class T4XPathes
    {
        public const string VillageTroopsFromOverview = "//table[@id='troops']";

        public const string VillageMovementsFromOverview = "//table[@id='movements']";

        public const string HeroHeadFromAnyPage = "//img[@class='heroImage']";

        public const string PlayerNameFromAnyPage = "//div[@class='playerName']";

        public const string PositionNameFromDetails = ".//h1[@class='titleInHeader']/text()";

        public const string PositionCoordinatesFromDetails = ".//h1[@class='titleInHeader']/span[@class='coordinates']";

        public const string PositionCapitalFromDetails = ".//h1[@class='titleInHeader']/span[@class='mainVillage']";

        public const string PositionOwnerFromDetails = ".//table[@id='village_info']//a[contains(@href, 'spieler.php')]";
    }
}
