namespace cylaza.Phone.RoosterShooter {
    using System.Reflection;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class AppResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResource() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("cylaza.Phone.RoosterShooter.AppResource", typeof(AppResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zurücksetzen ähnelt.
        /// </summary>
        public static string btnResetScores {
            get {
                return ResourceManager.GetString("btnResetScores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drücke auf den dunklen Bildschirmbereich, um das Spiel zu beginnen ähnelt.
        /// </summary>
        public static string StartGameMessage {
            get {
                return ResourceManager.GetString("StartGameMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &gt;cylaza ähnelt.
        /// </summary>
        public static string strAboutUs {
            get {
                return ResourceManager.GetString("strAboutUs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nächstes Level ähnelt.
        /// </summary>
        public static string strBtnNextLevel {
            get {
                return ResourceManager.GetString("strBtnNextLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beenden ähnelt.
        /// </summary>
        public static string strBtnQuit {
            get {
                return ResourceManager.GetString("strBtnQuit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fortsetzen ähnelt.
        /// </summary>
        public static string strBtnResume {
            get {
                return ResourceManager.GetString("strBtnResume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wiederholen ähnelt.
        /// </summary>
        public static string strBtnRetry {
            get {
                return ResourceManager.GetString("strBtnRetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bewerten ähnelt.
        /// </summary>
        public static string strBtnReview {
            get {
                return ResourceManager.GetString("strBtnReview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bewerten für mehr Möglichkeiten ähnelt.
        /// </summary>
        public static string strBtnReviewForMore {
            get {
                return ResourceManager.GetString("strBtnReviewForMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punkte ähnelt.
        /// </summary>
        public static string strBtnScorePoints {
            get {
                return ResourceManager.GetString("strBtnScorePoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scores ähnelt.
        /// </summary>
        public static string strBtnScores {
            get {
                return ResourceManager.GetString("strBtnScores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endloser Dauerschuss ähnelt.
        /// </summary>
        public static string strBtnStartGameEndlessShoot {
            get {
                return ResourceManager.GetString("strBtnStartGameEndlessShoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nachladen ähnelt.
        /// </summary>
        public static string strBtnStartGameReloadMode {
            get {
                return ResourceManager.GetString("strBtnStartGameReloadMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auf Zeit schiessen ähnelt.
        /// </summary>
        public static string strBtnStartGameTimeShoot {
            get {
                return ResourceManager.GetString("strBtnStartGameTimeShoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die kaufen ähnelt.
        /// </summary>
        public static string strBuyApp {
            get {
                return ResourceManager.GetString("strBuyApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Funktionen/die Vollversion freischalten ähnelt.
        /// </summary>
        public static string strBuyFullVersion {
            get {
                return ResourceManager.GetString("strBuyFullVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hintergrund Musik abspielen ähnelt.
        /// </summary>
        public static string strCbBackgroundSound {
            get {
                return ResourceManager.GetString("strCbBackgroundSound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sound abspielen ähnelt.
        /// </summary>
        public static string strCbSound {
            get {
                return ResourceManager.GetString("strCbSound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cheat, damit sich Cylaza über die Vollversion freut, ähnelt.
        /// </summary>
        public static string strCheat {
            get {
                return ResourceManager.GetString("strCheat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neu laden ähnelt.
        /// </summary>
        public static string strGameAmmunitionReload {
            get {
                return ResourceManager.GetString("strGameAmmunitionReload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spielmodi ähnelt.
        /// </summary>
        public static string strGameModes {
            get {
                return ResourceManager.GetString("strGameModes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punkte ähnelt.
        /// </summary>
        public static string strGameScore {
            get {
                return ResourceManager.GetString("strGameScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Restzeit ähnelt.
        /// </summary>
        public static string strGameTime {
            get {
                return ResourceManager.GetString("strGameTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ziel: Versuche so viele Punkte wie möglich zu erreichen!\n\n Während des Zielschießens kannst:\n\nDu Hühnern wichtige Hinweise geben, wie z.B.\nden Legezeitpunkt festzulegen\nSchutzmaßnahmen gegen die Seuche bekanntzumachen\nKurzfristigen Auslauf zu verlangen, wenn z.B. irgendwo in der Nähe wieder Lebensmittel vernichtet wurden\n\nWenn Du 500 Punkte mit 10 Schüssen erreichst, erhältst Du einen 200 Punkte Bonus!\nErreichst Du 1100 Punkte mit 29 Schüssen, erhältst Du einen 1000 Punkte Bonus! ähnelt.
        /// </summary>
        public static string strInstructionContent {
            get {
                return ResourceManager.GetString("strInstructionContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zielschießen ähnelt.
        /// </summary>
        public static string strInstructionHeader {
            get {
                return ResourceManager.GetString("strInstructionHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Um Hintergrund Musik abzustellen, wir Windows Phone Zune beenden. ähnelt.
        /// </summary>
        public static string strMsgBxStopZune {
            get {
                return ResourceManager.GetString("strMsgBxStopZune", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spiel starten ähnelt.
        /// </summary>
        public static string strPlay {
            get {
                return ResourceManager.GetString("strPlay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beenden ähnelt.
        /// </summary>
        public static string strQuit {
            get {
                return ResourceManager.GetString("strQuit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rooster Shooter ähnelt.
        /// </summary>
        public static string strRoosterShooter {
            get {
                return ResourceManager.GetString("strRoosterShooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einstellungen ähnelt.
        /// </summary>
        public static string strSettings {
            get {
                return ResourceManager.GetString("strSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wir haben Anschneider-Hühner, die sich nicht richtig an die Uhr halten und ständig Eier vor der vereinbarten Zeit legen! ähnelt.
        /// </summary>
        public static string strTxtBlk1 {
            get {
                return ResourceManager.GetString("strTxtBlk1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausserdem sind Nester der gefürchteten Hühnerpest aufgetaucht! ähnelt.
        /// </summary>
        public static string strTxtBlk2 {
            get {
                return ResourceManager.GetString("strTxtBlk2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Und dann ist da noch die Salmonellen Gefahr... im wahrsten Sinne des Wortes... ähnelt.
        /// </summary>
        public static string strTxtBlk3 {
            get {
                return ResourceManager.GetString("strTxtBlk3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Nachricht im Game Over- Screen links unten. Sucht eine lokalisierte Zeichenfolge, die &gt;cylaza ähnelt.
        /// </summary>
        public static string strTxtBlk4 {
            get {
                return ResourceManager.GetString("strTxtBlk4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sory, but we have a little car accident, as you know, they are female chickens and not good
        ///drivers. Be right back
        ///PS: Oh, sorry for your date... ähnelt.
        /// </summary>
        public static string strTxtBlk5 {
            get {
                return ResourceManager.GetString("strTxtBlk5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum in der Unterschrift ähnelt.
        /// </summary>
        public static string strTxtBlkDate {
            get {
                return ResourceManager.GetString("strTxtBlkDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Game Over ähnelt.
        /// </summary>
        public static string strTxtBlkGameOver {
            get {
                return ResourceManager.GetString("strTxtBlkGameOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Level ähnelt.
        /// </summary>
        public static string strTxtBlkLevelPageTitel {
            get {
                return ResourceManager.GetString("strTxtBlkLevelPageTitel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Score: ähnelt.
        /// </summary>
        public static string strTxtBlkScore {
            get {
                return ResourceManager.GetString("strTxtBlkScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rangliste ähnelt.
        /// </summary>
        public static string strTxtBlkScoreList {
            get {
                return ResourceManager.GetString("strTxtBlkScoreList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punkte ähnelt.
        /// </summary>
        public static string strTxtBlkScores {
            get {
                return ResourceManager.GetString("strTxtBlkScores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endloser Dauerschuss ähnelt.
        /// </summary>
        public static string strTxtBlkScoresEndless {
            get {
                return ResourceManager.GetString("strTxtBlkScoresEndless", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nachladen ähnelt.
        /// </summary>
        public static string strTxtBlkScoresReload {
            get {
                return ResourceManager.GetString("strTxtBlkScoresReload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sekunden ähnelt.
        /// </summary>
        public static string strTxtBlkScoresTime {
            get {
                return ResourceManager.GetString("strTxtBlkScoresTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Platz Punkte Spielzeit ähnelt.
        /// </summary>
        public static string strTxtBlkTableHead {
            get {
                return ResourceManager.GetString("strTxtBlkTableHead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TOTAL TRIOMEN: ähnelt.
        /// </summary>
        public static string strTxtTotalTriomen {
            get {
                return ResourceManager.GetString("strTxtTotalTriomen", resourceCulture);
            }
        }
    }
}
