namespace Garderio.Workbench.Printer
{
    /// <summary>
    /// Values are fixed numbers and 12 and 17 are skipped, so keep existing numbers when adding
    /// entries.
    /// </summary>
    public enum RibbonTypes
    {
        eNO_RIBBON = 0,         //Empty
        eMONO_KSTD = 1,            //Mono monochrome Standard (does not work with Catera)
        eMONO_KPREMIUM = 2,        //Mono monochrome Premium
        eMONO_COLOR = 3,        //Mono color (does not work with Catera)
        eMONO_METAL = 4,        //Metalic
        eKO = 5,                //Monochrome 
        eYMCKK = 6,             //Color
        eYMCKO = 7,             //Premium (Color)
        eYMCKOK = 8,            //Premium (Color) extra
        eBO = 9,                //Mono Black
        eYMC = 10,              //Color
        eYMCKH = 11,            //Half Panel
        eYMCKO_HALF = 13,       //YMCKO Half Panel
        eYMCI = 14,                     //Color Thermochrom
        eYMCKI = 15,                    //Premium Color Thermochrom
        eYMCKIKI = 16,                  //Premium Color Thermochrom Extra
        eYMCK = 18,                     //UV Enhanced Color
        eYMCFKO = 19,                   //UV Enhanced Premium (Color)
        eYMCFKOK = 20,                  //UV Enhanced Premium (Color) extra
        eYMCFK = 21,                    //UV Enhanced Color ribbon with extra K
        eYMCFKK = 22,                   //UV Enhanced Color ribbon with two extra K
    }
 
    /// <summary>
    /// Zero means no film loaded.
    /// </summary>
    public enum FilmTypes
    {
        eNO_FILM = 0,           //Empty
        eStandardFilm = 1,      //Standard lamination film
        eHoloFilm = 2           //Holographic lamination film
    }
 
    public enum LamTypes
    {
        /// <summary>
        /// -1 marks no lamination because 0 already means lamination film.
        /// </summary>
        eNO_LAM = -1,
        eLAM_FILM = 0, // 0x00
        eLAM_06_POLYGUARD = 3, // 0x03
        eLAM_10_POLYGUARD = 4, // 0x04
        eLAM_ALT_PATCH = 5, // 0x05
        /// <summary>
        /// Values 0x06 through 0x09 all count as regular supplies that need no alt patch, though
        /// only 6 and 7 are named here.
        /// </summary>
        eLAM_REG_FILM = 6,//0x06  //a range 0x06-0x09 - Regular supplies (no need of alt patch)
        eLAM_HOLO_FILM = 7 // 0x07
    }
}
