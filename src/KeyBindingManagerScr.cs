using UnityEngine;

/// <summary>
/// Applies the bindings saved by NewInputListenerTaltezoScr.SetInputPrefM: at boot, and whenever
/// ReassingAsset3M asks for a rebuild.
/// </summary>
public class KeyBindingManagerScr : MonoBehaviour
{
    public static KeyBindingManagerScr Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        OverInputBootRebindingM(0);
    }

    /// <summary>
    /// For each action from FirstIndex to 24 (the listener's numbering), the overrides are removed
    /// and what is saved for it is applied again, in both modes. The movement actions 0 and 1 are
    /// saved per part (AxisIndex 1 to 4), buttons under AxisIndex 0. An empty saving applies nothing.
    /// </summary>
    public void OverInputBootRebindingM(int FirstIndex)
    {
        NewInputListenerTaltezoScr Listener = NewInputListenerTaltezoScr.Instance;

        for (int i = FirstIndex; i <= 24; i++)
        {
            Listener.Inputter.CustomMap.Get().actions[i].RemoveAllBindingOverrides();

            foreach (KeyBindingCanvasManagerScr.ControlModes Moder in System.Enum.GetValues(typeof(KeyBindingCanvasManagerScr.ControlModes)))
            {
                for (int AxisIndex = (i <= 1 ? 1 : 0); AxisIndex <= (i <= 1 ? 4 : 0); AxisIndex++)
                {
                    Listener.ModifyInputViaIndexM(i, Moder, Listener.InputOverridePrefStringRetrieverM(i, Moder, AxisIndex), AxisIndex);
                }
            }
        }
    }
}
