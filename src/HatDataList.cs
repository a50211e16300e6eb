[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class HatDataList {
    private HatDataListHatData[] hatDataField;
    private int startNum = GlobeData.HatStartNum;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("HatData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public HatDataListHatData[] HatData {
        get {
            return this.hatDataField;
        }
        set {
            this.hatDataField = value;
        }
    }

    public int GetPriceType(int index)
    {
        index = index - startNum;
        int i = 0;
        while(i < (HatData.Length))
        {
            if(int.Parse(HatData[i].model) == index && int.Parse(HatData[i].upgradeLvl) == 0)
            {
                return int.Parse(HatData[i].priceType);
            }
            i++;
        }
        return 0;
    }

    public int GetPrice(int index)
    {
        index = index - startNum;
        int i = 0;
        while (i < (HatData.Length))
        {
            if (int.Parse(HatData[i].model) == index && int.Parse(HatData[i].upgradeLvl) == 0)
            {
                return int.Parse(HatData[i].price);
            }
            i++;
        }
        return 0;
    }

    public string GetName(int index)
    {
        index = index - startNum;
        int i = 0;
        while (i < (HatData.Length))
        {
            if (int.Parse(HatData[i].model) == index && int.Parse(HatData[i].upgradeLvl) == 0)
            {
                return HatData[i].name;
            }
            i++;
        }
        return null;
    }

    public string GetDes(int index)
    {
        index = index - startNum;
        int i = 0;
        while (i < (HatData.Length))
        {
            if (int.Parse(HatData[i].model) == index && int.Parse(HatData[i].upgradeLvl) == AppManager.Instance.StoreManager.gameData.WeaponLevel[index + startNum])
            {
                return HatData[i].des;
            }
            i++;
        }
        return null;
    }

    public int GetUpgradeType(int index, int level)
    {
        index = index - startNum;
        int i = 0;
        while (i < (HatData.Length))
        {
            if (int.Parse(HatData[i].model) == index && int.Parse(HatData[i].upgradeLvl) == level)
            {
                return int.Parse(HatData[i].upgradePriceType);
            }
            i++;
        }
        return -1;
    }

    public int GetUpgradePrice(int index, int level)
    {
        index = index - startNum;
        int i = 0;
        while (i < (HatData.Length))
        {
            if (int.Parse(HatData[i].model) == index && int.Parse(HatData[i].upgradeLvl) == level)
            {
                return int.Parse(HatData[i].upgradePrice);
            }
            i++;
        }
        return -1;
    }

    public int GetUpgradeMax(int index)
    {
        index = index - startNum;
        int maxlevel = 0;
        int i = 0;
        while (i < (HatData.Length))
        {
            if (int.Parse(HatData[i].model) == index && maxlevel < int.Parse(HatData[i].upgradeLvl))
            {
                maxlevel = int.Parse(HatData[i].upgradeLvl);
            }
            i++;
        }
        return maxlevel;
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class HatDataListHatData {
    private string idField;

    private string nameField;

    private string desField;

    private string nextLevelIdField;

    private string upgradeLvlField;

    private string modelField;

    private string remarkField;

    private string priceTypeField;

    private string priceField;

    private string upgradePriceTypeField;

    private string upgradePriceField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string des {
        get {
            return this.desField;
        }
        set {
            this.desField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string nextLevelId {
        get {
            return this.nextLevelIdField;
        }
        set {
            this.nextLevelIdField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string upgradeLvl {
        get {
            return this.upgradeLvlField;
        }
        set {
            this.upgradeLvlField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string model {
        get {
            return this.modelField;
        }
        set {
            this.modelField = value;
        }
    }    

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string remark {
        get {
            return this.remarkField;
        }
        set {
            this.remarkField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string priceType {
        get {
            return this.priceTypeField;
        }
        set {
            this.priceTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string price {
        get {
            return this.priceField;
        }
        set {
            this.priceField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string upgradePriceType {
        get {
            return this.upgradePriceTypeField;
        }
        set {
            this.upgradePriceTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string upgradePrice {
        get {
            return this.upgradePriceField;
        }
        set {
            this.upgradePriceField = value;
        }
    }
}
