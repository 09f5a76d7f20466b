// Stand-in for the EZGUI UIStateToggleBtn control: the type only, as the shop declares it and uses none of it.
using UnityEngine;

public class UIStateToggleBtn : MonoBehaviour
{
}
