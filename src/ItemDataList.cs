[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class ItemDataList {
    private ItemDataListItemData[] itemDataField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ItemData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ItemDataListItemData[] ItemData {
        get {
            return this.itemDataField;
        }
        set {
            this.itemDataField = value;
        }
    }
    
    public string getName (int id) {
        return ItemData [id].name;
    }
    
    public string getDes (int id) {
        return ItemData [id].des;
    }
    
    public int getPriceType (int id) {
        return int.Parse (ItemData [id].priceType);
    }
    
    public int getPrice (int id) {
        return int.Parse (ItemData [id].price);
    }
    
    public int getNerd (int id) {
        return int.Parse (ItemData [id].nerdsF);
    }
    
    public int getBully (int id) {
        return int.Parse (ItemData [id].bulliesF);
    }
    
    public int getPreppy (int id) {
        return int.Parse (ItemData [id].preppiesF);
    }
    
    public int getJock (int id) {
        return int.Parse (ItemData [id].jocksF);
    }
    
    public int getSecurity (int id) {
        return int.Parse (ItemData [id].securityF);
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class ItemDataListItemData {
    private string idField;

    private string nameField;

    private string desField;

    private string effectTypeField;

    private string healthRecoveryField;

    private string nerdsFField;

    private string bulliesFField;

    private string preppiesFField;

    private string jocksFField;

    private string securityFField;

    private string priceTypeField;

    private string priceField;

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
    public string effectType {
        get {
            return this.effectTypeField;
        }
        set {
            this.effectTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string healthRecovery {
        get {
            return this.healthRecoveryField;
        }
        set {
            this.healthRecoveryField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string nerdsF {
        get {
            return this.nerdsFField;
        }
        set {
            this.nerdsFField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string bulliesF {
        get {
            return this.bulliesFField;
        }
        set {
            this.bulliesFField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string preppiesF {
        get {
            return this.preppiesFField;
        }
        set {
            this.preppiesFField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string jocksF {
        get {
            return this.jocksFField;
        }
        set {
            this.jocksFField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string securityF {
        get {
            return this.securityFField;
        }
        set {
            this.securityFField = value;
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
}
