using UnityEngine;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class GlovesDataList {
    
    private GlovesDataListGlovesData[] glovesDataField;
    private int startNum = GlobeData.GlovesStartNum;
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("GlovesData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public GlovesDataListGlovesData[] GlovesData {
        get {
            return this.glovesDataField;
        }
        set {
            this.glovesDataField = value;
        }
    }
    
    public int GetPriceType(int index)
    {
        index -= startNum;
        int length = this.GlovesData.Length;
        for (int i = 0; i < length; i++)
        {
            if (int.Parse(this.GlovesData[i].model) == index && int.Parse(this.GlovesData[i].upgradeLvl) == 0)
                return int.Parse(this.GlovesData[i].priceType);
        }
        return 0;
    }

    public int GetPrice(int index)
    {
        index -= startNum;
        int length = this.GlovesData.Length;
        for (int i = 0; i < length; i++)
        {
            if (int.Parse(this.GlovesData[i].model) == index && int.Parse(this.GlovesData[i].upgradeLvl) == 0)
                return int.Parse(this.GlovesData[i].price);
        }
        return 0;
    }

    public string GetName(int index)
    {
        index -= startNum;
        int length = this.GlovesData.Length;
        for (int i = 0; i < length; i++)
        {
            if (int.Parse(this.GlovesData[i].model) == index && int.Parse(this.GlovesData[i].upgradeLvl) == 0)
                return this.GlovesData[i].name;
        }
        return null;
    }

    public string GetDes(int index)
    {
        index -= startNum;
        int length = this.GlovesData.Length;
        for (int i = 0; i < length; i++)
        {
            if (int.Parse(this.GlovesData[i].model) == index && int.Parse(this.GlovesData[i].upgradeLvl) == 0)
                return this.GlovesData[i].des;
        }
        return null;
    }

    public int GetPro(int index, int type, int level)
    {
        index -= startNum;
        int length = this.GlovesData.Length;
        for (int i = 0; i < length; i++)
        {
                if (int.Parse(this.GlovesData[i].model) == index && int.Parse(this.GlovesData[i].upgradeLvl) == level)
                {
                    if (type == 0)
                        return int.Parse(this.GlovesData[i].attack);
                    if (type == 1)
                        return int.Parse(this.GlovesData[i].stun);
                    return int.Parse(this.GlovesData[i].crit);
                }
        }
        return 0;
    }

    public int GetUpgradeType(int index, int level)
    {
        index -= startNum;
        int length = this.GlovesData.Length;
        for (int i = 0; i < length; i++)
        {
            if (int.Parse(this.GlovesData[i].model) == index && int.Parse(this.GlovesData[i].upgradeLvl) == level)
                return int.Parse(this.GlovesData[i].upgradePriceType);
        }
        return -1;
    }

    public int GetUpgradePrice(int index, int level)
    {
        index -= startNum;
        int length = this.GlovesData.Length;
        for (int i = 0; i < length; i++)
        {
            if (int.Parse(this.GlovesData[i].model) == index && int.Parse(this.GlovesData[i].upgradeLvl) == level)
                return int.Parse(this.GlovesData[i].upgradePrice);
        }
        return -1;
    }

    public int GetUpgradeMax(int index)
    {
        index -= startNum;
        int maxlevel = 0;
        int length = this.GlovesData.Length;
        for (int i = 0; i < length; i++)
        {
            if ((int.Parse(this.GlovesData[i].model) == index) && (maxlevel < int.Parse(this.GlovesData[i].upgradeLvl)))
            {
                maxlevel = int.Parse(this.GlovesData[i].upgradeLvl);
            }
        }
        return maxlevel;
    }
}
