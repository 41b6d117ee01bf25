/*
 * Lists 24 selectable time zones numbered 1 to 24, with Undefine at 0 as the unset value. The C#
 * names drop the underscores of the protobuf names kept in OriginalName, for example
 * AmericaNewYork for America_New_York. Google.Protobuf's JSON form uses the underscored name.
 */
namespace Protos.OS.Timezone {
    /// <summary>
    /// The simple name TimeZone can clash with System.TimeZone in code that imports both
    /// namespaces, which then needs Protos.OS.Timezone.TimeZone written in full.
    /// </summary>
    public enum TimeZone {
        [Google.Protobuf.Reflection.OriginalName("Undefine")] Undefine = 0,
        [Google.Protobuf.Reflection.OriginalName("America_New_York")] AmericaNewYork = 1,
        [Google.Protobuf.Reflection.OriginalName("America_Los_Angeles")] AmericaLosAngeles = 2,
        [Google.Protobuf.Reflection.OriginalName("America_Chicago")] AmericaChicago = 3,
        [Google.Protobuf.Reflection.OriginalName("America_Denver")] AmericaDenver = 4,
        [Google.Protobuf.Reflection.OriginalName("Europe_London")] EuropeLondon = 5,
        [Google.Protobuf.Reflection.OriginalName("Europe_Berlin")] EuropeBerlin = 6,
        [Google.Protobuf.Reflection.OriginalName("Europe_Paris")] EuropeParis = 7,
        [Google.Protobuf.Reflection.OriginalName("Europe_Madrid")] EuropeMadrid = 8,
        [Google.Protobuf.Reflection.OriginalName("Europe_Rome")] EuropeRome = 9,
        [Google.Protobuf.Reflection.OriginalName("Asia_Tokyo")] AsiaTokyo = 10,
        [Google.Protobuf.Reflection.OriginalName("Asia_Shanghai")] AsiaShanghai = 11,
        [Google.Protobuf.Reflection.OriginalName("Asia_Hong_Kong")] AsiaHongKong = 12,
        [Google.Protobuf.Reflection.OriginalName("Asia_Singapore")] AsiaSingapore = 13,
        [Google.Protobuf.Reflection.OriginalName("Asia_Seoul")] AsiaSeoul = 14,
        [Google.Protobuf.Reflection.OriginalName("Asia_Kolkata")] AsiaKolkata = 15,
        [Google.Protobuf.Reflection.OriginalName("Asia_Bangkok")] AsiaBangkok = 16,
        [Google.Protobuf.Reflection.OriginalName("Asia_Jakarta")] AsiaJakarta = 17,
        [Google.Protobuf.Reflection.OriginalName("Australia_Sydney")] AustraliaSydney = 18,
        [Google.Protobuf.Reflection.OriginalName("Australia_Melbourne")] AustraliaMelbourne = 19,
        [Google.Protobuf.Reflection.OriginalName("Australia_Brisbane")] AustraliaBrisbane = 20,
        [Google.Protobuf.Reflection.OriginalName("Africa_Johannesburg")] AfricaJohannesburg = 21,
        [Google.Protobuf.Reflection.OriginalName("Africa_Cairo")] AfricaCairo = 22,
        /// <summary>
        /// Values follow declaration order and mostly group by continent, but the two South
        /// American zones come last at 23 and 24, after Africa.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("America_Sao_Paulo")] AmericaSaoPaulo = 23,
        [Google.Protobuf.Reflection.OriginalName("America_Buenos_Aires")] AmericaBuenosAires = 24,
    }
}
