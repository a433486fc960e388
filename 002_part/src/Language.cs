/// <summary>
/// Names are the language file names (LanguageFiles/<name>); 0 (Null) means none set, and LanguageManager falls back to English for it.
/// </summary>
public enum Language
{
	Null,
	English,
	Spanish,
	French,
	PortugueseBrazil,
	Japanese,
	German,
	Turkish,
	Italian,
	Dutch,
	Danish,
	Finnish,
	Bulgarian,
	Czech,
	Greek,
	Hungarian,
	Korean,
	Norwegian,
	Polish,
	Portuguese,
	Russian,
	Romanian,
	Swedish,
	ChineseSimplified,
	ChineseTraditional,
	Thai,
	Ukrainian,
	Slovenian,
	Latin,
	Undefined
}
