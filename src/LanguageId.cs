/// <summary>
/// Display languages backed by int, numbered from English at 0 to Swedish at 16.
/// </summary>
public enum LanguageId: int{
    English,
    French,
    Spanish,
    German,
    Italian,
    Japanese,
    Korean,
    Russian,
    Portuguese_Brazil,
    Chinese_Simplified,
    Chinese_Traditional,
    Danish,
    Finnish,
    Norwegian,
    Dutch,
    Portuguese_Portugal,
    Swedish
}
