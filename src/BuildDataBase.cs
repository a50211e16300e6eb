/*
 * Lets a builder run from the editor. ExecuteInEditMode makes Update run outside play mode, so
 * setting BuildFlag triggers one Run.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BuildDataBase : MonoBehaviour
{
    public bool BuildFlag;
    public E_TaskType TaskType;
    public string dataName;

    public StepData[] StepData;
    // 步骤总数和个数相同，类型和个数相同

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (BuildFlag == true)
        {
            // The flag is cleared before Run, so a Run that throws is not retried every frame.
            BuildFlag = false;
            Run();
        }
    }

    public virtual void Run()
    {

    }
}
