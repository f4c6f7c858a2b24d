/*
 * Holds a target amount and two parallel lists: entry i of billValue pairs with entry i of
 * billCount. It logs the amount and then each pair.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Bills 
{
    public int requiredAmount;
    public List<int> billValue = new List<int>();
    public List<int> billCount = new List<int>();

    public void PrintBillsCombination()
    {
        Debug.Log("$$$$$$$$$$$$$$$--- " + requiredAmount + " ----$$$$$$$$$$$$$$$$$$$$$$$");
        // The loop runs over billValue, so billCount needs at least as many entries.
        for(int i = 0 ;i < billValue.Count; i++)
        {
            Debug.Log("-- Bill Amount -- " + billValue[i] + "-- Bill Count -- "+ billCount[i]);
        }
    }
}
