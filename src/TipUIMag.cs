using UnityEngine;

/// <summary>
/// Carries no state or logic; adding it changes nothing at run time.
/// </summary>
public class TipUIMag : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
