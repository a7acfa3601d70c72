/*
 * Activates its object and displays an integer amount on its label.
 */
using UnityEngine;

public class LFDamageComponent : MonoBehaviour
{
    public UILabel damageLabel;

    public void Set(int damage)
    {
        gameObject.SetActive(true);
        damageLabel.text = damage.ToString();
    }
}
