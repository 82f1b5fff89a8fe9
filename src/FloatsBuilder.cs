[System.Serializable]
public class FloatsBuilder
{
    public float ParamValue;
}
