using UnityEngine;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class AiAbilityDataList {
    
    private AiAbilityDataListAiAbilityData[] aiAbilityDataField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AiAbilityData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public AiAbilityDataListAiAbilityData[] AiAbilityData {
        get {
            return this.aiAbilityDataField;
        }
        set {
            this.aiAbilityDataField = value;
        }
    }
    
    public int getAiHealth(int level, E_EnemyType type)
    {
        int index = (int)type * 20 + level;
        return int.Parse(AiAbilityData[index].hp);
    }
    
    public int getAiDamage(int level, E_EnemyType type)
    {
        int index = (int)type * 20 + level;
        return (int)float.Parse(AiAbilityData[index].attack);
    }
    public int getAiAttackTime(int level, E_EnemyType type)
    {
        int index = (int)type * 20 + level;
        return int.Parse(AiAbilityData[index].attInterval);
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class AiAbilityDataListAiAbilityData {
    
    private string idField;
    
    private string nameField;
    
    private string desField;
    
    private string levelField;
    
    private string hpField;
    
    private string attackField;
    
    private string attIntervalField;
    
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
    public string level {
        get {
            return this.levelField;
        }
        set {
            this.levelField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string hp {
        get {
            return this.hpField;
        }
        set {
            this.hpField = value;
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
    public string attInterval {
        get {
            return this.attIntervalField;
        }
        set {
            this.attIntervalField = value;
        }
    }
}
