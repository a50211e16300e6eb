/*
 * Shows a collected weapon piece. The same id picks the visible image and the collection whose
 * piece count is shown out of 20.
 */
using UnityEngine;

public class DialogGetPiece:UIDialog
{
    public AllInventory AllInventory;
    public UILabel label;
    public void Set(int id)
    {
        AudioManager.Instance.PlaySound(SoundIds.Buy_succeed);
        for (int count = AllInventory.Imgs.Length, j = 0; j < count; j++)
        {
            if (j != id)
            {
                AllInventory.Imgs[j].SetActiveRecursively(false);
            }
        }
        label.text = "Get Piece " + AppManager.Instance.GetCollectWeaponNum(id) + "/20";
    }
}
