/*
 * Stores a horse's look as eight integer IDs plus an accessory name, and converts it to and from
 * comma-separated text. saveXmlString wraps the nine values in horse tags, but loadXmlString
 * parses only the bare values, so the tags must be removed before loading.
 */
using UnityEngine;
using System;
using DeepThought;

public class HorseData : TreeItem
{
    public int bodyID = 0;
    public int bodyColourID = 0;
    public int hairID = 0;
    public int hairColourID = 0;
    public int saddleID = 0;
    public int saddleColourID = 0;
    public int blanketID = 0;
    public int blanketColourID = 0;
    public string accessoryName = string.Empty;

    public HorseData()
    {
    }

    public void loadXmlString(string data)
    {
		// Fields are read by position, index 0 to 8. Fewer than nine parts throws
		// IndexOutOfRangeException, and a non-integer field throws FormatException.
		string[] xmlArr = data.Split(',');
		bodyID = int.Parse(xmlArr[0]);
		bodyColourID = int.Parse(xmlArr[1]);
		hairID = int.Parse(xmlArr[2]);
		hairColourID = int.Parse(xmlArr[3]);
		saddleID = int.Parse(xmlArr[4]);
		saddleColourID = int.Parse(xmlArr[5]);
		blanketID = int.Parse(xmlArr[6]);
		blanketColourID = int.Parse(xmlArr[7]);
		accessoryName = xmlArr[8];
    }

    public string saveXmlString()
    {
        string xmlString = "<horse>";
        xmlString += bodyID + "," + bodyColourID + "," + hairID + "," + hairColourID + "," + saddleID + "," + saddleColourID + "," + blanketID + "," + blanketColourID + "," + accessoryName;
        xmlString += "</horse>";
        return xmlString;
    }

}
