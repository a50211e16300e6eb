using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class WeaponDataList {
    
    private WeaponDataListWeaponData[] weaponDataField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("WeaponData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public WeaponDataListWeaponData[] WeaponData {
        get {
            return this.weaponDataField;
        }
        set {
            this.weaponDataField = value;
        }
    }
    
    public int GetPriceType(int index)
    {
        var weaponData = WeaponData;
        var length = weaponData.Length;
        for (var i = 0; i < length; i++)
        {
            if (int.Parse(weaponData[i].model) == index && int.Parse(weaponData[i].upgradeLvl) == 0)
            {
                return int.Parse(weaponData[i].priceType);
            }
        }
        return 0;
    }
    public int GetPrice(int index)
    {
        var weaponData = WeaponData;
        var length = weaponData.Length;
        for (var i = 0; i < length; i++)
        {
            if (int.Parse(weaponData[i].model) == index && int.Parse(weaponData[i].upgradeLvl) == 0)
            {
                return int.Parse(weaponData[i].price);
            }
        }
        return 0;
    }
    public string GetName(int index)
    {
        var weaponData = WeaponData;
        var length = weaponData.Length;
        for (var i = 0; i < length; i++)
        {
            if (int.Parse(weaponData[i].model) == index && int.Parse(weaponData[i].upgradeLvl) == 0)
            {
                return weaponData[i].name ;
            }
        }
        return null;
    }
    public string GetDes(int index)
    {
        var weaponData = WeaponData;
        var length = weaponData.Length;
        for (var i = 0; i < length; i++)
        {
            if (int.Parse(weaponData[i].model) == index && int.Parse(weaponData[i].upgradeLvl) == 0)
            {
                return weaponData[i].des;
            }
        }
        return null;
    }
    public int GetPro(int index, int type, int level)
    {
        var weaponData = WeaponData;
        var length = weaponData.Length;
        for (var i = 0; i < length; i++)
        {
            if (int.Parse(weaponData[i].model) == index && int.Parse(weaponData[i].upgradeLvl) == level)
            {
                if (type == 0)
                {
                    return int.Parse(weaponData[i].attack);
                }
                else if(type == 1)
                {
                    return int.Parse(weaponData[i].parry);
                }
                return int.Parse(weaponData[i].speed);
            }
        }
        return 0;
    }
    public int GetUpgradeType(int index, int level)
    {
        var weaponData = WeaponData;
        var length = weaponData.Length;
        for (var i = 0; i < length; i++)
        {
            if (int.Parse(weaponData[i].model) == index && int.Parse(weaponData[i].upgradeLvl) == level)
            {
                return int.Parse(weaponData[i].upgradePriceType);
            }
        }
        return -1;
    }
    public int GetUpgradePrice(int index, int level)
    {
        var weaponData = WeaponData;
        var length = weaponData.Length;
        for (var i = 0; i < length; i++)
        {
            if (int.Parse(weaponData[i].model) == index && int.Parse(weaponData[i].upgradeLvl) == level)
            {
                return int.Parse(weaponData[i].upgradePrice);
            }
        }
        return -1;
    }
    public int GetUpgradeMax(int index)
    {
        int maxLevel = 0;
        var weaponData = WeaponData;
        var length = weaponData.Length;
        for (var i = 0; i < length; i++)
        {
            if (int.Parse(weaponData[i].model) == index)
            {
                if (maxLevel < int.Parse(weaponData[i].upgradeLvl))
                {
                    maxLevel = int.Parse(weaponData[i].upgradeLvl);
                }
            }
        }
        return maxLevel;
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class WeaponDataListWeaponData {
    
    private string idField;
    
    private string nameField;
    
    private string desField;
    
    private string nextLevelIdField;
    
    private string upgradeLvlField;
    
    private string modelField;
    
    private string attackField;
    
    private string parryField;
    
    private string speedField;
    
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
    public string parry {
        get {
            return this.parryField;
        }
        set {
            this.parryField = value;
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
