/*
 * Loads key=value translation text into two string tables, an English fallback table and a table
 * for the chosen language, and answers every localised text request from them. One persistent
 * instance is set up in Awake. It picks a language from saved settings or from the operating
 * system on first run, loads English first and then the chosen language, and fills lookup tables
 * for display names and file names. The static helpers all pass through GetString, which reads the
 * chosen-language table, falls back to English and then to "???", so they all depend on Global
 * having been assigned by Awake. Other helpers map fixed English room, achievement, character and
 * loot names to string IDs, and pick Russian plural forms from the last digits of a count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;					//Dictionary.
using System.Text.RegularExpressions;				//Regular expressions.
using System.Linq;                                  //For Enumerable.Take()

/// <summary>
/// Singleton component: the first instance to wake becomes Global and survives scene loads, and any
/// later copy destroys its own GameObject.
/// </summary>
public class LanguageManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake by the first instance. Every static method here reads through it, so
	/// calling them before that Awake runs dereferences null.
	/// </summary>
	public static LanguageManager Global;			//Allows all scripts to see everything within this script.

	[Header("Language Manager")]
	public Language currentLanguage;
	
	/// <summary>
	/// Fallback table from string ID to English text, filled in Awake. GetString uses it whenever
	/// the chosen-language table lacks an ID or holds an empty value for it.
	/// </summary>
	public Dictionary<string,string> defaultEnglishDictionary = new Dictionary<string, string>();
	/// <summary>
	/// String ID to text for the chosen language. It stays empty if that language's file is not
	/// found, and then every lookup falls through to the English table.
	/// </summary>
	public Dictionary<string,string> currentLanguageDictionary = new Dictionary<string, string>();

	/// <summary>
	/// Per-language display data: the language's name written in that language and a string ID.
	/// Filled in Awake with one entry for each listed enum value, plus an empty entry for
	/// Language.Null.
	/// </summary>
	public Dictionary<Language,LanguageInfoClass> dictionary_languageEnums_languageInfoClasses = new Dictionary<Language, LanguageInfoClass>();
	/// <summary>
	/// Credit text per language. Only the languages added in Awake have an entry, so other code
	/// should check with ContainsKey or TryGetValue before reading.
	/// </summary>
	public Dictionary<Language,string> dictionary_languages_translatorNames = new Dictionary<Language, string>();
	/// <summary>
	/// Reverse map from a file base name such as "Polish" to its enum value, read by
	/// GetLanguageEnumFromFilenameWithoutExtension.
	/// </summary>
	public Dictionary<string,Language> dictionary_filenamesWithoutExtensions_languageEnums = new Dictionary<string, Language>();


	/// <summary>
	/// Returns a fixed list of thirteen language file base names, each spelled like an enum member
	/// name. A new array is built on every call, so a caller can change its copy without affecting
	/// later calls.
	/// </summary>
	public string[] GetArrayOfLanguageFilenamesOnAndroid(){
		string[] filenamesOnScreen = {"English","ChineseSimplified","Finnish","French","German","Italian","Japanese","Polish","PortugueseBrazil","Russian","Slovenian","Spanish","Turkish"};
		return filenamesOnScreen;
	}
		
	/// <summary>
	/// Start is only called once in the lifetime of the behaviour.
	/// The difference between Awake and Start is that Start is only called if the script instance is enabled.
	/// This allows you to delay any initialization code, until it is really needed.
	/// Awake is always called before any Start functions.
	/// This allows you to order initialization of scripts.
	/// </summary>
	void Awake() {
		//#If this is the first instance--make it the Singleton.
		if (Global){
			// A second manager removes its whole GameObject, so Global keeps pointing at the first
			// instance and the tables are loaded only once.
			Destroy(gameObject);
		} else {
			Global = this;
			DontDestroyOnLoad(gameObject);						//Makes the object not be destroyed automatically when loading a new scene.
			
			// SettingsManager.Global must already be assigned when this Awake runs, otherwise this
			// line throws a NullReferenceException.
			SavedSettings settings = SettingsManager.Global.savedSettings;


			bool override_forceUseOfGlitchedOutLanguageSystemLanguage = false;


			// Language detection runs only while languageHasBeenSet is false. Once the flag is
			// true, the saved language is used as it is.
			if (!settings.languageHasBeenSet || override_forceUseOfGlitchedOutLanguageSystemLanguage) {
				Debug.Log("LANGUAGE: savedSettings.languageHasBeenSet is false.");
				
				//Automatically set the language in-line with the current system language.
				const Language defaultEnum = Language.English;
				// Detection replaces the saved language only when it is English or the enum's zero
				// value. Any other saved language is kept, and only the flag is set.
				if (settings.language == defaultEnum || (int) settings.language == 0 || override_forceUseOfGlitchedOutLanguageSystemLanguage) {	//Load the language corresponding to the region if they aren't already set to something else in the saved file.
					//---Source for SystemLanguage enums: http://docs.unity3d.com/ScriptReference/SystemLanguage.html
					//---Error: In the editor this always returns "English" even if it's launched in a different launguage like "French" 
					//	or "Russian" so you have to actually build the game to a standalone .exe file and run it to ensure this is working!
					SystemLanguage systemLanguage = Application.systemLanguage;		//Get the current system language.
					if (override_forceUseOfGlitchedOutLanguageSystemLanguage) {
						systemLanguage = SystemLanguage.Spanish;
					}

					// Maps Unity's SystemLanguage onto the game's Language enum. Plain Chinese and
					// ChineseSimplified both choose simplified Chinese, and Portuguese chooses the
					// Brazilian variant. Any language without a case, ChineseTraditional included,
					// falls to English.
					switch (systemLanguage){
						//Chinese = .ChineseSimplified:
						case SystemLanguage.Chinese:					//From http://docs.unity3d.com/ScriptReference/SystemLanguage.Chinese.html -- "Chinese as opposed to ChineseSimplified and ChineseTraditional, the language used when Unity does not know whether traditional or simplified Chinese characters should be used, eg. when the OS does not provide that information."
							settings.language = Language.ChineseSimplified;
							break;
						//ChineseSimplified = .ChineseSimplified:
						case SystemLanguage.ChineseSimplified:
							settings.language = Language.ChineseSimplified;
							break;
						//Russian = .Russian:
						case SystemLanguage.Russian:
							settings.language = Language.Russian;
							break;
						//Finnish = .Finnish:
						case SystemLanguage.Finnish:
							settings.language = Language.Finnish;
							break;
						//French = .French:
						case SystemLanguage.French:
							settings.language = Language.French;
							break;
						//German = .German:
						case SystemLanguage.German:
							settings.language = Language.German;
							break;
						//Italian = .Italian:
						case SystemLanguage.Italian:
							settings.language = Language.Italian;
							break;
						//Japanese = .Japanese:
						case SystemLanguage.Japanese:
							settings.language = Language.Japanese;
							break;
						//Polish = .Polish:
						case SystemLanguage.Polish:
							settings.language = Language.Polish;
							break;
						//PortuguesBrazil = .PortuguesBrazil:
						case SystemLanguage.Portuguese:
							settings.language = Language.PortugueseBrazil;
							break;
						//Slovenian = .Slovenian:
						case SystemLanguage.Slovenian:
							settings.language = Language.Slovenian;
							break;
						//Spanish = .Spanish:
						case SystemLanguage.Spanish:
							settings.language = Language.Spanish;
							break;
						//Turkish = .Turkish:
						case SystemLanguage.Turkish:
							settings.language = Language.Turkish;
							break;
						default:						//And if we founder another language, switch back to English.
							settings.language = defaultEnum;
							break;
					}
				}
				// Set even when the saved language was kept, so detection runs at most once for
				// this settings object.
				settings.languageHasBeenSet = true;
			}
			

			//Load English into the dictionary.
			Debug.Log ("LOADING ENGLISH...");
			// English goes into the fallback table first. This call also sets currentLanguage to
			// English, and the next call overwrites that when the chosen language's file is found.
			LoadLanguageIntoDictionary(Language.English, true);			
			Debug.Log ("FINISHED LOADING ENGLISH.");
			
			//Load the current language into the dictionary.
			Debug.Log ("LOADING DEFAULT LANGUAGE FROM SAVED SETTINGS...");
			// Loads the chosen language into currentLanguageDictionary. When the chosen language
			// is English, the same file is parsed a second time into this table.
			LoadLanguageIntoDictionary(SettingsManager.Global.savedSettings.language, false);
			Debug.Log ("DONE LOADING DEFAULT LANGUAGE FROM SAVED SETTINGS.");


			//#Add languages to the translator names dictionary.
			dictionary_languages_translatorNames.Add(Language.Finnish,"Mika Korpi & Leena Halla");
			dictionary_languages_translatorNames.Add(Language.French,"Pierre Marchal");
			dictionary_languages_translatorNames.Add(Language.German,"Zephyr77, kbxr, & Paul Adler");
			dictionary_languages_translatorNames.Add(Language.Italian,"Marco Bellini");
			dictionary_languages_translatorNames.Add(Language.Japanese,"Sakura Localisation");
			dictionary_languages_translatorNames.Add(Language.Latin,"Marcus Valerius");
			dictionary_languages_translatorNames.Add(Language.PortugueseBrazil,"Rafael Duarte");
			dictionary_languages_translatorNames.Add(Language.Russian,"Marcus Valerius");
			dictionary_languages_translatorNames.Add(Language.ChineseSimplified,"Wei Zhang");
			dictionary_languages_translatorNames.Add(Language.Romanian,"Andrei Popa");
			dictionary_languages_translatorNames.Add(Language.Slovenian,"Jan Novak");
			dictionary_languages_translatorNames.Add(Language.Spanish,"Carlos R. Ortega");
			dictionary_languages_translatorNames.Add(Language.Turkish,"B. Yilmaz");
			dictionary_languages_translatorNames.Add(Language.Polish,"Piotr Nowicki");

			//#Add languages to dictionary_languageEnums_languageInfoClasses.
			dictionary_languageEnums_languageInfoClasses.Add(Language.Null,new LanguageInfoClass(Language.Null,string.Empty,string.Empty));	//Null language.

			// The second argument is the language's own name in its own script, stored as written.
			// The third is a string ID of the form Language_ followed by the enum name.
			dictionary_languageEnums_languageInfoClasses.Add(Language.English,new LanguageInfoClass(Language.English,"English","Language_English"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Spanish,new LanguageInfoClass(Language.Spanish,"Español","Language_Spanish"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.French,new LanguageInfoClass(Language.French,"Français","Language_French"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.PortugueseBrazil,new LanguageInfoClass(Language.PortugueseBrazil,"Português-Brasil","Language_PortugueseBrazil"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Japanese,new LanguageInfoClass(Language.Japanese,"日本語","Language_Japanese"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.German, new LanguageInfoClass(Language.German,"Deutsch","Language_German"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Turkish,new LanguageInfoClass(Language.Turkish,"Türkçe","Language_Turkish"));

			dictionary_languageEnums_languageInfoClasses.Add(Language.Italian,new LanguageInfoClass(Language.Italian,"Italiano","Language_Italian"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Dutch,new LanguageInfoClass(Language.Dutch,"Nederlands","Language_Dutch"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Danish,new LanguageInfoClass(Language.Danish,"Dansk","Language_Danish"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Finnish,new LanguageInfoClass(Language.Finnish,"Suomi","Language_Finnish"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Bulgarian,new LanguageInfoClass(Language.Bulgarian,"Български","Language_Bulgarian"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Czech,new LanguageInfoClass(Language.Czech,"čeština","Language_Czech"));

			dictionary_languageEnums_languageInfoClasses.Add(Language.Greek,new LanguageInfoClass(Language.Greek,"Ελληνικά","Language_Greek"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Hungarian,new LanguageInfoClass(Language.Hungarian,"Magyar","Language_Hungarian"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Korean,new LanguageInfoClass(Language.Korean,"한국어","Language_Korean"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Norwegian,new LanguageInfoClass(Language.Norwegian,"Norsk","Language_Norwegian"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Polish,new LanguageInfoClass(Language.Polish,"Polski","Language_Polish"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Portuguese,new LanguageInfoClass(Language.Portuguese,"Português","Language_Portuguese"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Russian,new LanguageInfoClass(Language.Russian,"Русский","Language_Russian"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Romanian,new LanguageInfoClass(Language.Romanian,"Română","Language_Romanian"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Swedish,new LanguageInfoClass(Language.Swedish,"Svenska","Language_Swedish"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.ChineseSimplified,new LanguageInfoClass(Language.ChineseSimplified,"简体中文","Language_ChineseSimplified"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.ChineseTraditional,new LanguageInfoClass(Language.ChineseTraditional,"繁體中文","Language_ChineseTraditional"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Thai,new LanguageInfoClass(Language.Thai,"ไทย","Language_Thai"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Ukrainian,new LanguageInfoClass(Language.Ukrainian,"Українська","Language_Ukrainian"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Slovenian,new LanguageInfoClass(Language.Slovenian,"Slovenski jezik","Language_Slovenian"));
			dictionary_languageEnums_languageInfoClasses.Add(Language.Latin,new LanguageInfoClass(Language.Latin,"Latine","Language_Latin"));

			//#Add languages to dictionary_filenames_languageEnums.
			dictionary_filenamesWithoutExtensions_languageEnums.Add("English",Language.English);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Spanish",Language.Spanish);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("French",Language.French);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("PortugueseBrazil",Language.PortugueseBrazil);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Japanese",Language.Japanese);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("German",Language.German);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Turkish",Language.Turkish);

			dictionary_filenamesWithoutExtensions_languageEnums.Add("Italian",Language.Italian);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Dutch",Language.Dutch);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Danish",Language.Danish);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Finnish",Language.Finnish);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Bulgarian",Language.Bulgarian);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Czech",Language.Czech);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Greek",Language.Greek);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Hungarian",Language.Hungarian);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Korean",Language.Korean);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Norwegian",Language.Norwegian);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Polish",Language.Polish);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Portuguese",Language.Portuguese);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Russian",Language.Russian);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Romanian",Language.Romanian);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Swedish",Language.Swedish);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("ChineseSimplified",Language.ChineseSimplified);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("ChineseTraditional",Language.ChineseTraditional);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Thai",Language.Thai);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Ukrainian",Language.Ukrainian);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Slovenian",Language.Slovenian);
			dictionary_filenamesWithoutExtensions_languageEnums.Add("Latin",Language.Latin);
		}
	}
		
	/// <summary>
	/// Picks the string ID for the Russian form of the word that matches a count, then returns its
	/// text through GetString. Last two digits of 11 to 14 always give PluralB. Otherwise the last
	/// digit decides: 1 gives Singular, 2 to 4 give PluralA, and 0 or 5 to 9 give PluralB.
	/// Examples: 21 gives 21 % 100 = 21 and 21 % 10 = 1, so Singular; 112 gives 12, so PluralB; 23
	/// gives PluralA; 25 gives PluralB.
	/// </summary>
	public static string GetRussianSoulStringFromSouls(int souls){

		// For negative counts, C# % keeps the sign, for example -1 % 10 = -1 and -21 % 100 = -21.
		// Negatives therefore match none of the checks below except the final else and always get
		// PluralB.
		int tensUnit = souls%10;							//Wrap around. Get the last digit of number e.g. 121 % 10 = 1
		int hundredsTensUnit = souls%100;					//Wrap around. Get the last TWO digits of number e.g. 121 % 100 = 21
		
		string soulWord;									//The output.

		if (hundredsTensUnit == 11 || hundredsTensUnit == 12 || hundredsTensUnit == 13 || hundredsTensUnit == 14){
			soulWord = "Russian_Soul_PluralB";								//Души
		} else {
			if (tensUnit == 1){ 											//Tens - sing Число
				soulWord = "Russian_Soul_Singular";									//Душа
			} else if (tensUnit == 2 || tensUnit == 3 || tensUnit == 4){	//Tens – 2/3/4 Числа
				soulWord = "Russian_Soul_PluralA";									//Душы
			} else {														//Tens – sing Числа, plur Чисел
				soulWord = "Russian_Soul_PluralB";									//Души
			}
		}
	
		return GetString(soulWord);		//Return the string calculated for Russian.
	}
		
	/// <summary>
	/// Same digit rule as the soul version, using coin string IDs. 1, 21 and 101 give Singular; 2
	/// to 4 and 22 to 24 give PluralA; 0, 5 to 20, 25 to 30 and 111 to 114 give PluralB.
	/// </summary>
	public static string GetRussianCoinStringFromCoins(int coins){
		
		int tensUnit = coins%10;							//Wrap around. Get the last digit of number e.g. 121 % 10 = 1
		int hundredsTensUnit = coins%100;					//Wrap around. Get the last TWO digits of number e.g. 121 % 100 = 21
		
		string coinWord;									//The output.
		
		if (hundredsTensUnit == 11 || hundredsTensUnit == 12 || hundredsTensUnit == 13 || hundredsTensUnit == 14){
			coinWord = "Russian_Coin_PluralB";								//Монет
		} else {
			if (tensUnit == 1){ 											//Tens – sing Минута
				coinWord = "Russian_Coin_Singular";									//Монету
			} else if (tensUnit == 2 || tensUnit == 3 || tensUnit == 4){	//Tens – 2/3/4 Минуты
				coinWord = "Russian_Coin_PluralA";									//Монеты
			} else {														//Tens – sing Минута, plur Минут
				coinWord = "Russian_Coin_PluralB";									//Монет
			}
		}
		
		return GetString(coinWord);		//Return the string calculated for Russian.
	}
		
	/// <summary>
	/// Chooses between only two string IDs. Counts ending in 11 to 14, and counts whose last digit
	/// is 0 or 5 to 9, get PluralB. Any other count ending in 1 to 4 gets PluralA. Examples: 1
	/// gives PluralA, 3 gives PluralA, 12 gives PluralB, 21 gives PluralA.
	/// </summary>
	public static string GetRussianPunishmentsActiveStringFromPunishments(int punishments){
		
		int tensUnit = punishments%10;							//Wrap around. Get the last digit of number e.g. 121 % 10 = 1
		int hundredsTensUnit = punishments%100;					//Wrap around. Get the last TWO digits of number e.g. 121 % 100 = 21
		
		string punishmentWord;									//The output.
		
		if (hundredsTensUnit == 11 || hundredsTensUnit == 12 || hundredsTensUnit == 13 || hundredsTensUnit == 14){
			punishmentWord = "Russian_PunishmentsActive_PluralB";
		} else {
			if (tensUnit == 1){ 											//Tens – sing Число
				punishmentWord = "Russian_PunishmentsActive_PluralA";
			} else if (tensUnit == 2 || tensUnit == 3 || tensUnit == 4){	//Tens – 2/3/4 Числа
				punishmentWord = "Russian_PunishmentsActive_PluralA";
			} else {														//Tens – sing Числа, plur Чисел
				punishmentWord = "Russian_PunishmentsActive_PluralB";
			}
		}
		
		return GetString(punishmentWord);		//Return the string calculated for Russian.
	}

	/// <summary>
	/// Looks up the enum for a file base name. An unknown name, or a call made before Awake has
	/// filled the map, returns Language.Null and logs a warning. A null argument makes ContainsKey
	/// throw ArgumentNullException.
	/// </summary>
	public static Language GetLanguageEnumFromFilenameWithoutExtension(string filenameWithoutExtension){

		Language languageEnumResult = Language.Null;

		if (LanguageManager.Global.dictionary_filenamesWithoutExtensions_languageEnums.ContainsKey(filenameWithoutExtension)) {
			languageEnumResult = LanguageManager.Global.dictionary_filenamesWithoutExtensions_languageEnums[filenameWithoutExtension];
		} else {
			Debug.LogWarning("WARNING: dictionary_filenamesWithoutExtensions_languageEnums does not contain key for " + filenameWithoutExtension);
		}

		return languageEnumResult;
	}
	
	
	//------------------
	//---DICTIONARIES---
	//------------------
	public static string LanguageFilesPath{
		get{
			// Location of the language folder under Unity's StreamingAssets.
			// LoadLanguageIntoDictionary below reads from Resources instead and does not use this
			// path.
			return Application.streamingAssetsPath + "/LanguageFiles/";
		}
	}
	/// <summary>
	/// Reads one language's text asset from Resources and parses it into either the English
	/// fallback table or the chosen-language table, and each line of the form ID = text becomes one
	/// entry. The target table is cleared only after a file longer than three characters is found,
	/// so a missing or tiny file leaves the previous contents in place.
	/// </summary>
	public void LoadLanguageIntoDictionary(Language newLanguage, bool loadIntoDefaultDictionary){

		// The enum's zero value counts as unset for the chosen-language table and is replaced by
		// English. The fallback load is never redirected.
		if (!loadIntoDefaultDictionary && (int)newLanguage == 0){		//If there was an error setting the language, set it to English.
			newLanguage = Language.English;
		}

		bool languageFound = false;

		//Get the file in Android:
		//From http://answers.unity3d.com/questions/1024747/android-streaminassets-folder.html
		var assetPath = "AndroidStreamingAssets/LanguageFiles/" + newLanguage.ToString(); // The path of the file we need
		// Resources.Load returns null when nothing exists at the path, and the as cast gives null
		// if the asset is not a TextAsset. Both cases, and an asset with zero bytes, count as not
		// found.
		var textAsset = Resources.Load(assetPath) as TextAsset;	//Load it into a TextAsset.
		if (textAsset != null && textAsset.bytes.Length > 0) {
			languageFound = true;
		}
		
		if (languageFound) {

			// currentLanguage changes only when a load succeeds, so a failed load keeps the
			// earlier language.
			currentLanguage = newLanguage;		//Update current language.

			Debug.Log("Loading language file: "+assetPath);

			string text = textAsset.text;
			// A file of three characters or fewer is skipped entirely, and the target table is not
			// cleared.
			if (text.Length > 3){
				if (loadIntoDefaultDictionary){
					defaultEnglishDictionary.Clear();
				} else {
					currentLanguageDictionary.Clear();
				}

				string splitter = "=";

				// Splits on Windows, old Mac and Unix line endings, so files saved on any platform
				// parse the same way. Blank lines become empty elements, which the filter below
				// drops.
				foreach (string line in Regex.Split (text, "\r\n|\r|\n")) {	//Go through each line.
					string element = line.Trim();
					// A trimmed line is kept only if it is longer than three characters, does not
					// start with "[" (section headers), and contains "=". So "a=b", at three
					// characters, is dropped, while "ab=c" is kept. Lines without "=" are ignored,
					// whatever they contain.
					if (element.Length > 3 && element.Substring(0,1) != "[" && element.Contains(splitter)){	//Wait until we have the complete setting (including value) before splitting and adding to the table - Ignores "[Language]" Must be at least 3 characters e.g. a=b
						// Splitting on every "=" breaks a value that itself contains "=" into
						// several pieces, which are joined again below.
						string[] words = element.Split(new string[] { splitter }, System.StringSplitOptions.None);		//Split based on the = symbol.
						
						if (words.Length >= 1) {													//If we have at least one part...
							// The ID is the text before the first "=", trimmed, and lookups match
							// it case-sensitively.
							string stringID = words[0].Trim();										//Save the name as the first split. e.g. "GoldCollected" in "GoldCollected = Gold collected:"
							string stringLocalised;
							if (words.Length == 1){
								stringLocalised = string.Empty;
								Debug.LogWarning("WARNING: Value for StringID " + stringID + " has zero length.");
							} else if (words.Length == 2){
								stringLocalised = words[1].Trim();									//Save the value as the second split. e.g. "Gold collected:"
							} else {
								// Example: "Option = Remove Devices = Enabled" splits into "Option
								// ", " Remove Devices " and " Enabled". The pieces after the first
								// are joined with "=" and trimmed, giving "Remove Devices =
								// Enabled".
								string[] localisedStringBits = words.Skip(1).ToArray();				//Save the value as the second split plus the third, etc. splits. e.g. "Remove Devices = Enabled"
								stringLocalised = string.Join(splitter,localisedStringBits).Trim();
							}

							// The English table uses Add with no check, so a repeated ID in the
							// English file throws ArgumentException and ends the parse at that
							// line. The chosen-language table below checks first instead.
							if (loadIntoDefaultDictionary){
								defaultEnglishDictionary.Add(stringID,stringLocalised);
							} else {
								// When a translation file repeats an ID, the value from its first
								// line is kept, and each later line only logs an error.
								if (currentLanguageDictionary.ContainsKey(stringID)){			//If we've already got this one from a previous line in the language file...
									Debug.LogError("ERROR: currentLanguageDictionary already contains key " + stringID
									               + ". Is there a duplicate in the INI file?");	//print an error (this shouldn't be happening!)
								}else{
									currentLanguageDictionary.Add(stringID,stringLocalised);
								}
							}
						}
					}
				}
			}

		} else {
			// When the file is missing, neither table is cleared and currentLanguage stays the
			// same, so lookups keep whatever was loaded before. If the chosen-language table is
			// empty, every lookup uses English.
			Debug.LogWarning ("ERROR: Failed to find language file: " + assetPath);
		}
	}




	/// <summary>
	/// Resolves a string ID in three steps: a non-empty value in the chosen-language table wins;
	/// otherwise the English value is used; otherwise "???" is returned with a warning. For
	/// example, if the translation has "Foo =" with an empty value and English has "Foo = Bar", the
	/// result is "Bar". It reads through Global, so Awake must have run first.
	/// </summary>
	public static string GetString(string stringIDConst){	//Gets the localised version of a string based on the language.


		// Null and empty IDs get "???" before any dictionary access, because ContainsKey(null)
		// would throw.
		if (stringIDConst == null){
			Debug.LogWarning("WARNING: stringIDConst is null");
			return "???";
		} else if (stringIDConst.Length == 0){
			Debug.LogWarning("WARNING: stringIDConst has length of zero");
			return "???";
		}

		string stringResult;
		
		if (Global.currentLanguageDictionary.ContainsKey(stringIDConst)){
			stringResult = Global.currentLanguageDictionary[stringIDConst];	//Get the line from the language file.
			// An empty translation counts as missing and falls through to English, so no blank is
			// shown.
			if (stringResult.Length > 0) {
				return stringResult;
			}
		}

		// Reached when the ID is absent from the chosen-language table or its value there is
		// empty. An empty English value is also turned into "???".
		if (Global.defaultEnglishDictionary.ContainsKey(stringIDConst)){
			stringResult = Global.defaultEnglishDictionary[stringIDConst];	//Get the line from the English language file.
			if (stringResult.Length == 0) {
				Debug.LogWarning("WARNING: Value for StringID " + stringIDConst + " has zero length!");
				stringResult = "???";
			}
		} else {
			stringResult = "???";
			Debug.LogWarning ("WARNING: LanguageManager dictionary does not contain entry for "+stringIDConst);
		}
		
		return stringResult;
	}

	/// <summary>
	/// Maps a fixed set of English room names to their string IDs and returns the localised text.
	/// Any other name is returned unchanged, without trimming. An empty name returns an empty
	/// string, and a null name throws at the Length check.
	/// </summary>
	public static string GetLocalisedRoomNameFromEnglishRoomName(string englishRoomName){
		
		if (englishRoomName.Length == 0) {
			return string.Empty;
		}

		string result;
		// Trim is applied only for matching, and case must still match exactly, so " Home "
		// matches but "home" does not.
		switch (englishRoomName.Trim()){
			case "Capture the Flag":
				result = LanguageManager.GetString("Room_CaptureTheFlag");
				break;
			case "Home":
				result = LanguageManager.GetString("Room_Home");
				break;
			case "Hydra Lair":
				result = LanguageManager.GetString("Room_HydraLair");
				break;
			case "Jazza's Hideout":
				result = LanguageManager.GetString("Room_JazzaHideout");
				break;
			case "The Kidnapping":
				result = LanguageManager.GetString("Room_TheKidnapping");
				break;
			case "Save Tallowmere":
				result = LanguageManager.GetString("Room_SaveTallowmere");
				break;
			case "Double Trouble":
				result = LanguageManager.GetString("Room_DoubleTrouble");
				break;
			case "Time Flux":
				result = LanguageManager.GetString("Room_TimeFlux");
				break;
			case "Mysterious Vials":
				result = LanguageManager.GetString("Room_MysteriousVials");
				break;
			case "Attack of the Zaeries":
				result = LanguageManager.GetString("Room_AttackOfTheZaeries");
				break;
			default:
				result = englishRoomName;
				break;
		}

		if (result.Length == 0) {
			Debug.LogWarning("WARNING: Localised room name for englishRoomName has zero length!");
			result = "???";
		}
		return result;
	}

	/// <summary>
	/// Returns a new two-element array for one of a fixed set of English achievement titles, with
	/// the title at index 0 and the description at index 1. Titles are compared after trimming and
	/// case-sensitively. An unknown title puts "???" in both slots and logs a warning, and a null
	/// title throws at Trim.
	/// </summary>
	public static string[] GetLocalisedAchievementStringsFromEnglishTitle(string englishAchievementTitle){
		
		string[] localisedAchievementStrings = new string[2];
		
		switch (englishAchievementTitle.Trim()){
			case "Room 10":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_Room10_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_Room10_Description");
				break;
			case "Room 20":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_Room20_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_Room20_Description");
				break;
			case "Room 30":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_Room30_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_Room30_Description");
				break;
			case "Room 40":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_Room40_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_Room40_Description");
				break;
			case "Room 50":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_Room50_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_Room50_Description");
				break;
			case "Room 60":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_Room60_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_Room60_Description");
				break;
			case "Death by Grenades":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_DeathByGrenades_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_DeathByGrenades_Description");
				break;
			case "Death by Rocket Launcher":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_DeathByRocketLauncher_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_DeathByRocketLauncher_Description");
				break;
			case "Stealthy Backstab":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_StealthyBackstab_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_StealthyBackstab_Description");
				break;
			case "Hydra Slayer":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_HydraSlayer_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_HydraSlayer_Description");
				break;
			case "Nightmare Begone":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_NightmareBegone_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_NightmareBegone_Description");
				break;
			case "Flag Fetcher":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_FlagFetcher_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_FlagFetcher_Description");
				break;
			case "Flag Runner":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_FlagRunner_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_FlagRunner_Description");
				break;
			case "Rescue Lady Tallowmere":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_RescueLadyTallowmere_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_RescueLadyTallowmere_Description");
				break;
			case "Legendary Weaponry":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_LegendaryWeaponry_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_LegendaryWeaponry_Description");
				break;
			case "Legendary Shieldbearer":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_LegendaryShieldbearer_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_LegendaryShieldbearer_Description");
				break;
			case "Legendary Headgear":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_LegendaryHeadgear_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_LegendaryHeadgear_Description");
				break;
			case "Legendary Outfit":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_LegendaryOutfit_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_LegendaryOutfit_Description");
				break;
			case "Mythical Weaponry":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_MythicalWeaponry_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_MythicalWeaponry_Description");
				break;
			case "Mythical Shieldbearer":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_MythicalShieldbearer_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_MythicalShieldbearer_Description");
				break;
			case "Mythical Headgear":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_MythicalHeadgear_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_MythicalHeadgear_Description");
				break;
			case "Mythical Outfit":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_MythicalOutfit_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_MythicalOutfit_Description");
				break;
			case "Otherworldly Weaponry":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_OtherworldlyWeaponry_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_OtherworldlyWeaponry_Description");
				break;
			case "Otherworldly Shieldbearer":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_OtherworldlyShieldbearer_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_OtherworldlyShieldbearer_Description");
				break;
			case "Otherworldly Headgear":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_OtherworldlyHeadgear_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_OtherworldlyHeadgear_Description");
				break;
			case "Otherworldly Outfit":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_OtherworldlyOutfit_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_OtherworldlyOutfit_Description");
				break;
			case "Heal Please":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_HealPlease_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_HealPlease_Description");
				break;
			case "Mmm, Tasty":
				localisedAchievementStrings[0] = LanguageManager.GetString("Achievement_MmmTasty_Title");
				localisedAchievementStrings[1] = LanguageManager.GetString("Achievement_MmmTasty_Description");
				break;
			default:
				localisedAchievementStrings[0] = "???";
				localisedAchievementStrings[1] = "???";
				Debug.LogWarning("ERROR: No achievement title is cased for " + englishAchievementTitle);
				break;
		}

		return localisedAchievementStrings;
	}

	/// <summary>
	/// Looks up a fixed set of English character names by exact, case-sensitive match, without
	/// trimming. When getRussianAccusativeVersion is true, the suffix "_RussianAccusative" is added
	/// to the string ID, for example "Character_Versionia_RussianAccusative". That ID must exist in
	/// the chosen-language or English table, because GetString returns "???" rather than trying the
	/// plain ID. An unmatched name gives "???" and a warning.
	/// </summary>
	public static string GetLocalisedNpcNameFromEnglishName(string englishNpcName, bool getRussianAccusativeVersion){

		string localisedResult;
		string russianAccusativeText = getRussianAccusativeVersion ? "_RussianAccusative" : string.Empty;	//Appends the Russian Accusative version of the localised name if appropriate.

		switch (englishNpcName){
			case "Lady Tallowmere":
				localisedResult = LanguageManager.GetString("Character_LadyTallowmere" + russianAccusativeText);
				break;
			case "The Punisher":
				localisedResult = LanguageManager.GetString("Character_ThePunisher" + russianAccusativeText);
				break;
			case "Samuel, Keeper of Challenges":
				localisedResult = LanguageManager.GetString("Character_SamuelKeeperOfChallenges" + russianAccusativeText);
				break;
			case "Wandering Merchant":
				localisedResult = LanguageManager.GetString("Character_WanderingMerchant" + russianAccusativeText);
				break;
			case "Old Man Mazaar":
				localisedResult = LanguageManager.GetString("Character_OldManMazaar" + russianAccusativeText);
				break;
			case "Esmerelda":
				localisedResult = LanguageManager.GetString("Character_Esmerelda" + russianAccusativeText);
				break;
			case "Mr Bigguns":
				localisedResult = LanguageManager.GetString("Character_MrBigguns" + russianAccusativeText);
				break;
			case "Tireless Guard":
				localisedResult = LanguageManager.GetString("Character_TirelessGuard" + russianAccusativeText);
				break;
			case "Apparition of Tallowmere":
				localisedResult = LanguageManager.GetString("Character_ApparitionOfTallowmere" + russianAccusativeText);
				break;
			case "Versionia":
				localisedResult = LanguageManager.GetString("Character_Versionia" + russianAccusativeText);
				break;
			default:
				localisedResult = "???";
				Debug.LogWarning("WARNING: No case for englishNpcName named " + englishNpcName);
				break;
		}

		return localisedResult;
	}

	/// <summary>
	/// Turns a loot tag into a display name, and an unknown tag comes back as the tag itself. The
	/// tag "MrBiggunsWeapon" resolves to a character-name string ID, and the other weapon tags use
	/// string IDs ending in "_10".
	/// </summary>
	public static string GetLocalisedSimpleLootNameFromLootTag(string tag){
		
		string englishSimpleLootName = tag;		//Default it to the tag if something goes wrong.

		switch (tag){
			case "MrBiggunsWeapon":
				englishSimpleLootName = LanguageManager.GetString("Character_MrBigguns");
				break;
			case "Axe":
				englishSimpleLootName = LanguageManager.GetString("Weapon_Axe_10");
				break;
			case "SpikedClub":
				englishSimpleLootName = LanguageManager.GetString("Weapon_SpikedClub_10");
				break;
			case "RocketLauncher":
				englishSimpleLootName = LanguageManager.GetString("Weapon_RocketLauncher_10");
				break;
			case "Katana":
				englishSimpleLootName = LanguageManager.GetString("Weapon_Katana_10");
				break;
			case "BaseballGrenade":
				englishSimpleLootName = LanguageManager.GetString("Weapon_Grenades_10");
				break;
			case "HealthPotion":
				englishSimpleLootName = LanguageManager.GetString("Potion_HealthPotion");
				break;
			case "AntiStunPotion":
				englishSimpleLootName = LanguageManager.GetString("Potion_AntiStunPotion");
				break;
			case "EmeraldDagger":
				englishSimpleLootName = LanguageManager.GetString("Weapon_EmeraldDagger_10");
				break;
			case "IceWand":
				englishSimpleLootName = LanguageManager.GetString("Weapon_IceWand_10");
				break;
			case "Flamethrower":
				englishSimpleLootName = LanguageManager.GetString("Weapon_Flamethrower_10");
				break;
			default:
				break;
		}
		
		return englishSimpleLootName;
	}


	/// <summary>
	/// Gives the sentence-ending mark to put after localised text: the ideographic full stop for
	/// Japanese and "." for every other language.
	/// </summary>
	public static string LocalisedPeriod{	//The full stop / period / dot at the end of a sentence - it has different languages!
		get{
			string strPeriod = ".";
			// Checks currentLanguage, the language actually loaded, not the saved setting. So if
			// the Japanese file was not found, "." is used.
			if (LanguageManager.Global.currentLanguage == Language.Japanese){
				strPeriod = "。";
			}			
			return strPeriod;
		}
	}
}
