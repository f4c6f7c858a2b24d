/*
 * Fills the wallet with a pile of note objects that make up an amount, chosen greedily from
 * billsAmountList. Index i of billsAmountList and of currenyNotesList must refer to the same bill.
 * Each new note is offset another -0.05 on every axis and gets the next sorting order, so later
 * notes draw on top. RightShift regenerates the pile for ekValue.
 */
using UnityEngine;

public class Wallet : MonoBehaviour 
{
    public int combinationDiff;
    public int minAmount, maxAmount;
    public int[] billsAmountList;
    public float ekValue;
    public GameObject[] currenyNotesList;
    public GameObject wallet;

    public string currencyNotesSortingLayer;

    public Vector3 noteGenerationStartinPosition;

    void Start() 
    {

    }
    
    void Update() 
    {
        if(Input.GetKeyDown(KeyCode.RightShift))
        {
            GenerateCombinationSingle(ekValue);
        }
    }

    /// <summary>
    /// Greedy picking needs billsAmountList ordered from largest to smallest. The amount is rounded
    /// up first: 42.5 becomes 43, and with bills 20, 10, 5, 1 that gives two 20s and three 1s. Any
    /// remainder smaller than the smallest bill gets no note.
    /// </summary>
    public void GenerateCombinationSingle(float amount)
    {
        // The wallet's collider is switched off while notes are dealt; CurrencyNoteInWallet later
        // re-enables a child's collider.
        wallet.GetComponent<Collider2D>().enabled = false;
        int remainingAmount = Mathf.CeilToInt(amount), notesOfThisValue = Mathf.CeilToInt(amount), i = 0, sortingOrder = 2;
        float pileOffset = 0.0f;

        while (remainingAmount > 0 && i < billsAmountList.Length)
        {
            if (remainingAmount >= billsAmountList[i])
            {
                notesOfThisValue = remainingAmount / billsAmountList[i];
                remainingAmount %= billsAmountList[i];

                for (int j = 0; j < notesOfThisValue; j++)
                {
                    GameObject g = Instantiate(currenyNotesList[i]);
                    SpriteRenderer gSpriteRenderer = g.GetComponent<SpriteRenderer>();
                    gSpriteRenderer.sortingLayerName = currencyNotesSortingLayer;
                    gSpriteRenderer.sortingOrder = sortingOrder++;
                    g.transform.parent = this.gameObject.transform;
                    g.transform.localPosition = Vector3.one * -pileOffset;
                    g.name = billsAmountList[i].ToString();
                    pileOffset += 0.05f;
                }
            }
            i++;
        }
    }
}
