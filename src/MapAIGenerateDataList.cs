[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class MapAIGenerateDataList {
    private MapAIGenerateDataListMapAIGenerateData[] mapAIGenerateDataField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("MapAIGenerateData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public MapAIGenerateDataListMapAIGenerateData[] MapAIGenerateData {
        get {
            return this.mapAIGenerateDataField;
        }
        set {
            this.mapAIGenerateDataField = value;
            
            for(int i = 0; i < mapAIGenerateDataField.Length; i ++)
            {
                mapAIGenerateDataField[i].Init();
            }
        }
    }
    
    public E_EnemyType GetEnemyType(E_GameZoneType type)
    {
        int typeID = (int)type;
        int[] weights = mapAIGenerateDataField[typeID].dataArry;
        
        int sum = 0;
        int i = 0;
        while(i < weights.Length)
        {
            sum += weights[i];
            i++;
        }
        
        int roll = UnityEngine.Random.Range(0,sum);
        
        int inSum = 0;
        int j = 0;
        while(j < weights.Length)
        {
            inSum += weights[j];
            if(inSum > roll)
            {
                return (E_EnemyType)j;
            }
            j++;
        }
        
        return E_EnemyType.SmartBoy;
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class MapAIGenerateDataListMapAIGenerateData {
    public int[] dataArry;

    private string idField;

    private string nameField;

    private string descriptionField;

    private string tagField;

    private string m110WField;

    private string m111WField;

    private string m120WField;

    private string m121WField;

    private string m130WField;

    private string m131WField;

    private string m140WField;

    private string m141WField;

    private string m150WField;

    private string m151WField;

    private string m160WField;

    private string m170WField;

    private string m210WField;

    private string m211WField;

    private string m220WField;

    private string m230WField;

    private string m240WField;

    private string m250WField;

    private string m251WField;

    private string m260WField;

    public void Init()
    {
        dataArry = new int[20];

        dataArry[0] = int.Parse(m110W);

        dataArry[1] = int.Parse(m111W);
        
        dataArry[2] = int.Parse(m120W);
        dataArry[3] = int.Parse(m121W);
        
        dataArry[4] = int.Parse(m130W);
        dataArry[5] = int.Parse(m131W);
        
        dataArry[6] = int.Parse(m140W);
        dataArry[7] = int.Parse(m141W);
        
        dataArry[8] = int.Parse(m150W);
        dataArry[9] = int.Parse(m151W);
        
        dataArry[10] = int.Parse(m160W);
        dataArry[11] = int.Parse(m170W);
        
        dataArry[12] = int.Parse(m210W);
        dataArry[13] = int.Parse(m211W);
        
        dataArry[14] = int.Parse(m220W);
        dataArry[15] = int.Parse(m230W);
        
        dataArry[16] = int.Parse(m240W);
        dataArry[17] = int.Parse(m250W);
        dataArry[18] = int.Parse(m251W);
        dataArry[19] = int.Parse(m260W);
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string id
    {
        get
        {
            return this.idField;
        }
        set
        {
            this.idField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Tag {
        get {
            return this.tagField;
        }
        set {
            this.tagField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m110W {
        get {
            return this.m110WField;
        }
        set {
            this.m110WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m111W {
        get {
            return this.m111WField;
        }
        set {
            this.m111WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m120W {
        get {
            return this.m120WField;
        }
        set {
            this.m120WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m121W {
        get {
            return this.m121WField;
        }
        set {
            this.m121WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m130W {
        get {
            return this.m130WField;
        }
        set {
            this.m130WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m131W {
        get {
            return this.m131WField;
        }
        set {
            this.m131WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m140W {
        get {
            return this.m140WField;
        }
        set {
            this.m140WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m141W {
        get {
            return this.m141WField;
        }
        set {
            this.m141WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m150W {
        get {
            return this.m150WField;
        }
        set {
            this.m150WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m151W {
        get {
            return this.m151WField;
        }
        set {
            this.m151WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m160W {
        get {
            return this.m160WField;
        }
        set {
            this.m160WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m170W {
        get {
            return this.m170WField;
        }
        set {
            this.m170WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m210W {
        get {
            return this.m210WField;
        }
        set {
            this.m210WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m211W {
        get {
            return this.m211WField;
        }
        set {
            this.m211WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m220W {
        get {
            return this.m220WField;
        }
        set {
            this.m220WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m230W {
        get {
            return this.m230WField;
        }
        set {
            this.m230WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m240W {
        get {
            return this.m240WField;
        }
        set {
            this.m240WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m250W {
        get {
            return this.m250WField;
        }
        set {
            this.m250WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m251W {
        get {
            return this.m251WField;
        }
        set {
            this.m251WField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string m260W {
        get {
            return this.m260WField;
        }
        set {
            this.m260WField = value;
        }
    }
}
