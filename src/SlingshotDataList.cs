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
