/*
 * Holds per-controller statistics for a project and converts them to and from the SaveProperty
 * tree used by the persistence layer. ControllerInfo owns a list of NodeTypeInfo entries, one per
 * node type. AddNodeCount raises a type's count and the controller's total NodeCount together.
 * ToSaveProperty writes the scalar fields as string children and nests each NodeTypeInfo under a
 * "NodeData" child. LoadEntity reads the same names back and rebuilds the list through
 * SaveableEntityFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galdario.Common;
using Galdario.Persistance;

namespace Galdario.WebBridge
{
    /// <summary>
    /// One row of a controller's per-type breakdown: how many nodes of one type were counted, plus
    /// the definition ID stored when AddNodeCount first saw that type.
    /// </summary>
    public class NodeTypeInfo : ISaveableEntity
    {
        public string DefinitionID { get; set; }
        public string NodeType { get; set; }
        public int NodeCount { get; set; }
        public SaveProperty ToSaveProperty(string propertyName)
        {
            SaveProperty returnSaveProperty = new SaveProperty(propertyName);


            returnSaveProperty.AddChildProperty(new SaveProperty("DefinitionID", DefinitionID));
            returnSaveProperty.AddChildProperty(new SaveProperty("NodeType", NodeType));
            // The count is stored as its decimal string, and LoadEntity turns it back with
            // Toolbox.GetInteger.
            returnSaveProperty.AddChildProperty(new SaveProperty("NodeCount", NodeCount.ToString()));

            return returnSaveProperty;
        }

        /*****************************************************************************************
         * LoadEntity()
         *****************************************************************************************/
        public void LoadEntity(SaveProperty saveProperty)
        {
            // Fields are read in order inside one try. If any lookup throws, that field and the
            // ones after it keep their previous values, the exception is discarded, and the method
            // returns normally.
            try
            {
                this.DefinitionID = saveProperty.GetChildProperty("DefinitionID").Value;
                this.NodeType = saveProperty.GetChildProperty("NodeType").Value;
                this.NodeCount = Toolbox.GetInteger(saveProperty.GetChildProperty("NodeCount").Value);


            }
            catch { }
        }
    }

    /// <summary>
    /// Summary of one controller in a project: target hardware, board name, counts of references,
    /// agents, functions, interrupt agents, forms and nodes, plus the per-type node breakdown.
    /// </summary>
    public class ControllerInfo : ISaveableEntity
        
    {
        public string HardwareTargetType { get; set; }
        public string ArduinoBoard { get; set; }
        public int ReferencesCount { get; set; }
        public string Name { get; set; }
        public Guid ControllerID { get; set; }
        public int AgentCount { get; set; }
        public int NodeCount { get; set; }
        public int FunctionCount { get; set; }
        public int InterruptAgentCount { get; set; }
        public int FormCount { get; set; }
        /// <summary>
        /// When filled only through AddNodeCount, the NodeCount values of these entries add up to
        /// the increase in this controller's NodeCount.
        /// </summary>
        public List<NodeTypeInfo> NodeTypeInfo { get; set; }

        public ControllerInfo()
        {
            // Created here so AddNodeCount and LoadEntity can append without a null check.
            NodeTypeInfo = new List<NodeTypeInfo>();
        }

        public SaveProperty ToSaveProperty(string propertyName)
        {
            SaveProperty returnSaveProperty = new SaveProperty(propertyName);


            returnSaveProperty.AddChildProperty(new SaveProperty("HardwareTargetType", HardwareTargetType));
            returnSaveProperty.AddChildProperty(new SaveProperty("ArduinoBoard", ArduinoBoard));
            returnSaveProperty.AddChildProperty(new SaveProperty("ReferencesCount", ReferencesCount.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("Name", Name));
            // The Guid is written with its default string form and handed to Toolbox.GetGuid on
            // load.
            returnSaveProperty.AddChildProperty(new SaveProperty("ControllerID", ControllerID.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("AgentCount", AgentCount.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("FunctionCount", FunctionCount.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("NodeCount", NodeCount.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("InterruptAgentCount", InterruptAgentCount.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("FormCount", FormCount.ToString()));

           
            // Node types go under one "NodeData" child, each named "NodeTypeInfo", and LoadEntity
            // iterates that child's ChildProperties.
            SaveProperty NodeDataPropertty = new SaveProperty("NodeData");
            foreach (var innode in this.NodeTypeInfo)
            {
                NodeDataPropertty.AddChildProperty(innode.ToSaveProperty("NodeTypeInfo"));
            }
            returnSaveProperty.AddChildProperty(NodeDataPropertty);

            return returnSaveProperty;
        }
       
        /*****************************************************************************************
         * LoadEntity()
         *****************************************************************************************/
        public void LoadEntity(SaveProperty saveProperty)
        { 
            // NodeData is read last, so a throw on any scalar field also skips every node type
            // entry.
            try
            {
                this.HardwareTargetType = saveProperty.GetChildProperty("HardwareTargetType").Value;
                this.ArduinoBoard = saveProperty.GetChildProperty("ArduinoBoard").Value;
                this.ReferencesCount = Toolbox.GetInteger(saveProperty.GetChildProperty("ReferencesCount").Value);
                this.Name =  saveProperty.GetChildProperty("Name").Value;
                this.ControllerID =  Toolbox.GetGuid(saveProperty.GetChildProperty("ControllerID").Value);
                this.AgentCount = Toolbox.GetInteger(saveProperty.GetChildProperty("AgentCount").Value);
                this.FunctionCount = Toolbox.GetInteger(saveProperty.GetChildProperty("FunctionCount").Value);
                this.NodeCount = Toolbox.GetInteger(saveProperty.GetChildProperty("NodeCount").Value);
                this.InterruptAgentCount = Toolbox.GetInteger(saveProperty.GetChildProperty("InterruptAgentCount").Value);
                this.FormCount = Toolbox.GetInteger(saveProperty.GetChildProperty("FormCount").Value);

                // Entries are appended to the existing list, so loading twice into one instance
                // duplicates them. NodeCount comes from its own saved field and is not recomputed
                // from these entries.
                foreach (SaveProperty childProperty in saveProperty.GetChildProperty("NodeData").ChildProperties)
                {
                    NodeTypeInfo loadedEntity = SaveableEntityFactory.LoadEntityFromSaveProperty<NodeTypeInfo>(childProperty) as NodeTypeInfo;
                    // The as cast gives null for anything the factory returns that is not a
                    // NodeTypeInfo, and such children are skipped.
                    if (loadedEntity != null)
                    {
                        this.NodeTypeInfo.Add(loadedEntity);
                    }
                }

            }
            catch { }
        }

        /*****************************************************************************************
         * AddNodeCount()
         *****************************************************************************************/
        public void AddNodeCount(string nodeType, string nodeID)
        {
            // The match uses exact, case-sensitive string equality on NodeType. DefinitionID plays
            // no part in the lookup.
            var item = this.NodeTypeInfo.FirstOrDefault(o => o.NodeType == nodeType);
            if (item == null)
            {
                // nodeID is recorded only when the type is first seen. Later calls for the same
                // type with a different ID leave it unchanged.
                item = new NodeTypeInfo();
                item.NodeType = nodeType;
                item.DefinitionID = nodeID;
                this.NodeTypeInfo.Add(item);
            }
            // Each call adds one to both counters. For example, AddNodeCount("Servo","a"),
            // AddNodeCount("Servo","b") and AddNodeCount("Led","c") leave two entries: Servo with
            // count 2 and DefinitionID "a", and Led with count 1. The controller's NodeCount ends
            // 3 higher than before.
            item.NodeCount++;
            this.NodeCount++;
        }
    }
}
