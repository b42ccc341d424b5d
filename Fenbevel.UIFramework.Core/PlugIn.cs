namespace Fenbevel.UIFramework.Core
{
    /// <summary>
    /// The workbench that hosts the plug-ins; the host program hands it in.
    /// </summary>
    public interface IKSWorkBench
    {
    }

    /// <summary>
    /// A plug-in the workbench loads: it calls InitializePlugIn, InvokePlugIn and FinalizePlugIn in turn.
    /// </summary>
    public interface IKSCommonPlugIn
    {
        string ID { get; }
        string Name { get; }
        string Description { get; }
        string Version { get; }
        void InitializePlugIn();
        void InvokePlugIn(IKSWorkBench bench);
        void FinalizePlugIn();
    }

    /// <summary>
    /// A job run in the background, such as the one LoadingForm runs.
    /// </summary>
    public delegate void Running();
}
