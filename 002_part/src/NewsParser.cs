/*
 * Fills the news category of the MassiveGui left panel. Init adds a fixed set of localized tips,
 * each tagged with a news ID, refreshes the unread count and disables the component. When enabled
 * with www assigned, Update waits for the download to finish. On Wii U, or after a download error,
 * it reads the bundled LocalNews resource instead. It parses each line into a panel item and
 * disables itself once items were added. hero must be set, as Init does, before Update parses,
 * because the GUI is reached through hero.ui.
 */
using UnityEngine;
using System.Text;

public class NewsParser : MonoBehaviour {
    public Hero hero;
    public WWW www;
    public string newsContents;
    public bool newsHasBeenStarted;
    public string desktopUrl;
    public string iosUrl;

    public void Init (Hero newHero) {
        hero = newHero;
        newsHasBeenStarted = true;

        // The first argument names the localization keys, Tip_<name>_Title and
        // Tip_<name>_Description. The second is stored on the item as its newsUpdateId.
        CreateNewsItemFromPartialStringID("Dungeon", "DungeonTip.226");
        CreateNewsItemFromPartialStringID("Waypoint", "WaypointTip.226");
        CreateNewsItemFromPartialStringID("ItemRarities", "ItemRaritiesTip.226");
        CreateNewsItemFromPartialStringID("WeaponWheel", "WeaponWheelTip.310");
        CreateNewsItemFromPartialStringID("AutoEquip", "AutoEquipTip.311");

        CreateNewsItemFromPartialStringID("Axe", "AxeTip.226");
        CreateNewsItemFromPartialStringID("EmeraldDagger", "EmeraldDaggerTip.226");
        CreateNewsItemFromPartialStringID("Flamethrower", "FlamethrowerTip.226");
        CreateNewsItemFromPartialStringID("Grenades", "GrenadeTip.226");
        CreateNewsItemFromPartialStringID("IceWand", "IceWandTip.226");
        CreateNewsItemFromPartialStringID("Katana", "KatanaTip.226");
        CreateNewsItemFromPartialStringID("RocketLauncher", "RocketLauncherTip.226");
        CreateNewsItemFromPartialStringID("SpikedClub", "SpikedClubTip.312");
        CreateNewsItemFromPartialStringID("Healing", "HealingTip.226");

        CreateNewsItemFromPartialStringID("Archer", "ArcherTip.226");
        CreateNewsItemFromPartialStringID("Bloat", "BloatTip.330");
        CreateNewsItemFromPartialStringID("Conductor", "ConductorTip.226");
        CreateNewsItemFromPartialStringID("Feeler", "FeelerTip.323");
        CreateNewsItemFromPartialStringID("FireMage", "FireMageTip.226");
        CreateNewsItemFromPartialStringID("FlailKnight", "FlailKnightTip.226");
        CreateNewsItemFromPartialStringID("Leaper", "LeaperTip.226");
        CreateNewsItemFromPartialStringID("Ogre", "OgreTip.226");
        CreateNewsItemFromPartialStringID("Zaerie", "ZaerieTip.226");

        CreateNewsItemFromPartialStringID("Souls", "SoulTip.226");
        CreateNewsItemFromPartialStringID("Shield", "ShieldTip.1");
        CreateNewsItemFromPartialStringID("OgreStuns", "OgreTip.1");
        CreateNewsItemFromPartialStringID("Elites", "EliteTip.226");
        CreateNewsItemFromPartialStringID("Kittens", "SacrificialKittensTip.226");
        CreateNewsItemFromPartialStringID("Punishments", "PunsisherTip.226");
        CreateNewsItemFromPartialStringID("CTF", "CTFTip.226");
        CreateNewsItemFromPartialStringID("TimeFlux", "TimeFluxTip.226");
        CreateNewsItemFromPartialStringID("DoubleTrouble", "DoubleTroubleTip.226");
        CreateNewsItemFromPartialStringID("Jazza", "JazzaTip.226");

        CreateNewsItemFromPartialStringID("HydraLair", "HydraTip.226");
        CreateNewsItemFromPartialStringID("AttackOfTheZaeries", "AttackOfTheZaeriesTip.226");
        CreateNewsItemFromPartialStringID("Decals", "DecalsAndBodyPartsTip.303");

        // Runs after every tip has been added, so the unread count includes them all.
        newHero.ui.massiveGui.UpdateUnreadNewsCount ();

        this.enabled = false;
    }

    /// <summary>
    /// For example, "Axe" looks up Tip_Axe_Title and Tip_Axe_Description, and every %NEWLINE%
    /// marker in the description becomes a line break. The list entry shows the title in white,
    /// while the body repeats it in gold at size 24 above the description.
    /// </summary>
    private void CreateNewsItemFromPartialStringID (string partialStringID, string newsID) {
        MassiveGui massive = hero.ui.massiveGui;

        StringBuilder sb = new StringBuilder();
        sb.Append("Tip_");
        sb.Append(partialStringID);
        sb.Append("_Title");
        string title = LanguageManager.GetString(sb.ToString());
        sb = new StringBuilder();
        sb.Append("Tip_");
        sb.Append(partialStringID);
        sb.Append("_Description");
        StringBuilder descriptionBuilder = new StringBuilder();
        descriptionBuilder.Append(LanguageManager.GetString(sb.ToString()));
        descriptionBuilder.Replace("%NEWLINE%", "\n");

        string description = descriptionBuilder.ToString();
        string titleColor = "#ffffff";

        MassiveGuiPanelItem item = massive.leftPanel.CreateItem(title, titleColor, "<size=24><color=#ffd200>" + title + "</color></size>\n\n" + description, null, massive.newsCat);
        item.newsUpdateId = newsID;
    }

    // Update is called once per frame
    public void Update () {
        // alarm means www reported a non-empty error string.
        bool alarm = false;
        if (www != null && www.error != null && www.error.Length > 0) {
            alarm = true;
        }
        if (www != null) {
            // Off Wii U, any non-null error logs and disables the component here. As a result, the
            // alarm fallback to LocalNews below is only reached on Wii U.
            if (ThisPlatform.IsWiiU == false && www.error != null) {
                Debug.Log ("Error retrieving news: " + www.error);
                this.enabled = false;
            } else if ((www.isDone && www.text != null) || alarm == true) {

                MassiveGui massiveGui = hero.ui.massiveGui;
                if (ThisPlatform.IsWiiU || alarm == true) {
                    TextAsset ta = (TextAsset)Resources.Load("LocalNews");
                    newsContents = ta.text;
                } else {
                    newsContents = www.text;
                }

                // An empty text keeps the component enabled, so this step runs again on the next
                // frame.
                if (newsContents.Length > 0) {

                    // Lines are split on '\n' only. A line needs at least two characters and
                    // exactly four ¸-separated fields, otherwise it is skipped without notice.
                    string[] lines = newsContents.Split ('\n');
                    foreach (string line in lines) {
                        if (line.Length > 1) {
                            // Splits a line into 4 sections separated by ¸
                            string[] splitUpLines = line.Split (new char[]{'¸'});
                            if (splitUpLines.Length == 4) {
                                // These are the 4 categories
                                // ID: the ID of this news item
                                // Date: the date of this item
                                // Title: the title of the news
                                // Article: The article itself

                                string ID = splitUpLines[0];
                                string date = splitUpLines[1];
                                string title = splitUpLines[2];
                                string article = splitUpLines[3];

                                // Adds in new lines
                                article = article.Replace ("ņ", "\n");

                                // Colors the text on the panels
                                article = "<color=#e9e9e9>" + article + "</color>";
                                string titleColor = "#ffffff";

                                // An item whose ID has no PlayerPrefs key NewsUpdate_<ID> gets a
                                // yellow title instead of white.
                                if (PlayerPrefs.HasKey ("NewsUpdate_" + ID) == false) {
                                    titleColor = "#ffea00";
                                }

                                // The body stacks the title at size 24, the date at size 14 and
                                // then the colored article.
                                MassiveGuiPanelItem item = massiveGui.leftPanel.CreateItem (title, titleColor, "<size=24>" + title + "</size>\n<size=14>\n" + date + "</size>\n\n" + article, null, massiveGui.newsCat);
    
                                item.newsUpdateId = ID;
                            }
                        }
                    }
                    massiveGui.UpdateUnreadNewsCount ();
                    this.enabled = false;
                }
            }
        }
    }
}
