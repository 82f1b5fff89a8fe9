[System.Serializable]
public class PrefsBuilderScript
{
    public string PrefName;
    public int PrefValue;
}
