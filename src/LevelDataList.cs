[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class LevelDataList {
    private LevelDataListLevelData[] levelDataField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("LevelData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public LevelDataListLevelData[] LevelData {
        get {
            return this.levelDataField;
        }
        set {
            this.levelDataField = value;
        }
    }
    
    public int getPlayerLevel(int expNum) {
        for (int level = 0; level < this.LevelData.Length; level++) {
            int expExpected = int.Parse(this.LevelData[level].expExpected);
            if (expNum < expExpected)
            {
                return level;
            }
        }
        return this.LevelData.Length - 1;
    }
    
    public int getPlayerLevelExp(int level) {
        return int.Parse(this.LevelData[level].expExpected);
    }

    public int getPlayerHp(int level)
    {
        return int.Parse(this.LevelData[level].hp);
    }
    
    public int getPlayerProperty(int level, E_PlayerProperty type)
    {
        int value = 0;
        if (type == E_PlayerProperty.Attack)
        {
            value = int.Parse(this.LevelData[level].strength);
        }
        else if (type == E_PlayerProperty.Charm)
        {
            value = int.Parse(this.LevelData[level].charm);
        }
        else if (type == E_PlayerProperty.Shot)
        {
            value = int.Parse(this.LevelData[level].shoot);
        }
        else if (type == E_PlayerProperty.Energy)
        {
            value = int.Parse(this.LevelData[level].endurance);
        }
        return value;
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class LevelDataListLevelData {
    private string levelField;

    private string expExpectedField;

    private string hpField;

    private string strengthField;

    private string shootField;

    private string enduranceField;

    private string charmField;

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
    public string expExpected {
        get {
            return this.expExpectedField;
        }
        set {
            this.expExpectedField = value;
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
    public string strength {
        get {
            return this.strengthField;
        }
        set {
            this.strengthField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string shoot {
        get {
            return this.shootField;
        }
        set {
            this.shootField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string endurance
    {
        get
        {
            return this.enduranceField;
        }
        set
        {
            this.enduranceField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string charm {
        get {
            return this.charmField;
        }
        set {
            this.charmField = value;
        }
    }
}
