using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class TaskRewardDataList {
    
    private TaskRewardDataListTaskRewardData[] taskRewardDataField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TaskRewardData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public TaskRewardDataListTaskRewardData[] TaskRewardData {
        get {
            return this.taskRewardDataField;
        }
        set {
            this.taskRewardDataField = value;
        }
    }
    public int getAiLevel(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].taskLevel );
    }
    public string getName(int id)
    {
        ++id;
        ++id;
        return TaskRewardData[id].name;
    }
    public int getFirstExp(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].firstExp );
    }
    public int getFirstCoin(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].firstCoin );
    }
    public int getRepeatCoin(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].repeatCoin );
    }
    public int getRepeatExp(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].repeatExp );
    }
    public int getRepuType0(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].repuObject1 );
    }
    public int getRepuType1(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].repuObject2 );
    }
    public int getFirstRepu0(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].firstReputation1 );
    }
    public int getFirstRepu1(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].firstReputation2 );
    }
    public int getRepeatRepu0(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].repeatReputation1 );
    }
    public int getRepeatRepu1(int id)
    {
        ++id;
        ++id;
        return int.Parse( TaskRewardData[id].repeatReputation2 );
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class TaskRewardDataListTaskRewardData {
    
    private string idField;
    
    private string nameField;
    
    private string taskTypeField;
    
    private string firstExpField;
    
    private string repeatExpField;
    
    private string firstCoinField;
    
    private string repeatCoinField;
    
    private string itemField;
    
    private string itemNumField;
    
    private string repuObject1Field;
    
    private string firstReputation1Field;
    
    private string repeatReputation1Field;
    
    private string repuObject2Field;
    
    private string firstReputation2Field;
    
    private string repeatReputation2Field;
    
    private string taskLevelField;
    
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
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string taskType {
        get {
            return this.taskTypeField;
        }
        set {
            this.taskTypeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string firstExp {
        get {
            return this.firstExpField;
        }
        set {
            this.firstExpField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string repeatExp {
        get {
            return this.repeatExpField;
        }
        set {
            this.repeatExpField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string firstCoin {
        get {
            return this.firstCoinField;
        }
        set {
            this.firstCoinField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string repeatCoin {
        get {
            return this.repeatCoinField;
        }
        set {
            this.repeatCoinField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string itemNum {
        get {
            return this.itemNumField;
        }
        set {
            this.itemNumField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string repuObject1 {
        get {
            return this.repuObject1Field;
        }
        set {
            this.repuObject1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string firstReputation1 {
        get {
            return this.firstReputation1Field;
        }
        set {
            this.firstReputation1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string repeatReputation1 {
        get {
            return this.repeatReputation1Field;
        }
        set {
            this.repeatReputation1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string repuObject2 {
        get {
            return this.repuObject2Field;
        }
        set {
            this.repuObject2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string firstReputation2 {
        get {
            return this.firstReputation2Field;
        }
        set {
            this.firstReputation2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string repeatReputation2 {
        get {
            return this.repeatReputation2Field;
        }
        set {
            this.repeatReputation2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string taskLevel {
        get {
            return this.taskLevelField;
        }
        set {
            this.taskLevelField = value;
        }
    }
}
