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
    /// Fills the wallet greedily with notes. billsAmountList must be sorted from largest to
    /// smallest and line up by index with currenyNotesList.
    /// </summary>
    public void GenerateCombinationSingle(float amount)
    {
        wallet.GetComponent<Collider2D>().enabled = false;
        // The amount is rounded up, so a payment of 24.5 gives notes worth 25.
        int num = Mathf.CeilToInt(amount), amtNum = Mathf.CeilToInt(amount), i = 0, count = 2;
        float sortOrderCnt = 0.0f;

        // Any remainder smaller than the smallest note is left without a note.
        while (num > 0 && i < billsAmountList.Length)
        {
            if (num >= billsAmountList[i])
            {
                amtNum = num / billsAmountList[i];
                num %= billsAmountList[i];

                for (int j = 0; j < amtNum; j++)
                {
                    GameObject g = Instantiate(currenyNotesList[i]) as GameObject;
                    SpriteRenderer gSpriteRenderer = g.GetComponent<SpriteRenderer>();
                    gSpriteRenderer.sortingLayerName = currencyNotesSortingLayer;
                    // Sorting order starts at 2 and goes up with each note, so later notes draw on
                    // top.
                    gSpriteRenderer.sortingOrder = count++;
                    g.transform.parent = this.gameObject.transform;
                    // Each note is offset a further 0.05 along all three axes, so the pile can be
                    // seen.
                    g.transform.localPosition = Vector3.one * -sortOrderCnt;
                    g.name = billsAmountList[i].ToString();
                    sortOrderCnt += 0.05f;
                }
            }
            i++;
        }
    }
}
