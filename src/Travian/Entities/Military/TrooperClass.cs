namespace SOLTALIX.Travian.Entities.Military
{
    /// <summary>
    /// The game's unit numbers, as in the pages' "unit u12" classes: ten a nation, in nation
    /// order. The hero has no number there.
    /// </summary>
    public enum TrooperClass
    {
        Legionnaire = 1,
        Praetorian,
        Imperian,
        Legati,
        Imperatoris,
        Caesaris,
        RomanRam,
        RomanCatapult,
        RomanSenator,
        RomanSettler,

        Clubswinger = 11,
        Spearman,
        Axeman,
        Scout,
        Paladin,
        TeutonicKnight,
        TeutonicRam,
        TeutonicCatapult,
        TeutonicSenator,
        TeutonicSettler,

        Phalanx = 21,
        Swordsman,
        Pathfinder,
        Thunder,
        Druidrider,
        Haeduan,
        GallicRam,
        Trebuchet,
        Chieftain,
        GallicSettler,

        Hero = 31
    }
}
