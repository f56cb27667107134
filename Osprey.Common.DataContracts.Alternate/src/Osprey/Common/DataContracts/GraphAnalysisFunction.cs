namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Graph Analysis Function definition.
    /// </summary>
    public class GraphAnalysisFunction
    {
        /// <summary>
        /// Public fields with no serialization attributes.
        /// </summary>
        public string Name; 
        public string FunctionBody;
        public GraphNode[] Arguments;
        public GraphNode Result;
    }
}
