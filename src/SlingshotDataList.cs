[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class SlingshotDataList {
    private SlingshotDataListSlingshotData[] slingshotDataField;
    private int startNum = GlobeData.SlingStartNum;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SlingshotData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SlingshotDataListSlingshotData[] SlingshotData {
        get {
            return this.slingshotDataField;
        }
        set {
            this.slingshotDataField = value;
        }
    }

    public int GetPriceType (int index) {
		index = index - startNum;
        
        int i = 0;
        while(i < (SlingshotData.Length))
		{
			if(int.Parse(SlingshotData[i].model) == index && int.Parse(SlingshotData[i].upgradeLvl) == 0)
			{
				return int.Parse(SlingshotData[i].priceType);
			}
            i++;
		}
		return 0;
	}
	
	public int GetPrice (int index) {
		index = index - startNum;
        
        int i = 0;
        while(i < (SlingshotData.Length))
		{
			if(int.Parse(SlingshotData[i].model) == index && int.Parse(SlingshotData[i].upgradeLvl) == 0)
			{
				return int.Parse(SlingshotData[i].price);
			}
            i++;
		}
		return 0;
	}
	
	public string GetName (int index) {
		index = index - startNum;
        
        int i = 0;
        while(i < SlingshotData.Length)
		{
			if(int.Parse(SlingshotData[i].model) == index && int.Parse(SlingshotData[i].upgradeLvl) == 0)
			{
				return SlingshotData[i].name;
			}
            i ++;
		}
		return null;
	}
	
	public string GetDes (int index) {
		index = index - startNum;
        
        int i = 0;
        while(i < SlingshotData.Length)
		{
			if(int.Parse(SlingshotData[i].model) == index && int.Parse(SlingshotData[i].upgradeLvl) == 0)
            {
                
                return SlingshotData[i].des;
			}
            i ++;
		}
		return null;
	}
	
	public int GetPro (int index, int type, int level) {
		index = index - startNum;
        int i = 0;
        while(i < SlingshotData.Length)
		{
			if(int.Parse(SlingshotData[i].model) == index && int.Parse(SlingshotData[i].upgradeLvl) == level)
            {
                if(type == 0)
                {
				return int.Parse(SlingshotData[i].attack);
                }
                if(type == 1)
                {
                    return int.Parse(SlingshotData[i].speed);
                }
                return int.Parse(SlingshotData[i].crit);
			}
            i++;
		}
		return 0;
	}
	
	public int GetUpgradeType (int index, int level) {
		index = index - startNum;
        int i = 0;
        while(i < (SlingshotData.Length))
		{
			if(int.Parse(SlingshotData[i].model) == index && int.Parse(SlingshotData[i].upgradeLvl) == level)
			{
				return int.Parse(SlingshotData[i].upgradePriceType);
			}
            i++;
		}
		return -1;
	}
	
	public int GetUpgradePrice (int index, int level) {
		index = index - startNum;
        int i = 0;
        while(i < (SlingshotData.Length))
		{
            if(int.Parse(SlingshotData[i].model) == index && int.Parse(SlingshotData[i].upgradeLvl) == level)
			{
				return int.Parse(SlingshotData[i].upgradePrice);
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
        while(i < (SlingshotData.Length))
		{
			if(int.Parse(SlingshotData[i].model) == index && maxlevel <int.Parse(SlingshotData[i].upgradeLvl))
			{
				maxlevel = int.Parse(SlingshotData[i].upgradeLvl);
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
public class SlingshotDataListSlingshotData {
    private string idField;

    private string nameField;

    private string desField;

    private string nextLevelIdField;

    private string upgradeLvlField;

    private string modelField;

    private string attackField;

    private string speedField;

    private string critField;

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
    [System.Xml.Serialization.XmlAttributeAttribute()]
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
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string attack {
        get {
            return this.attackField;
        }
        set {
            this.attackField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string speed {
        get {
            return this.speedField;
        }
        set {
            this.speedField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string crit {
        get {
            return this.critField;
        }
        set {
            this.critField = value;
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
