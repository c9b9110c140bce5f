/*
 * Pairs a selected input key ID with the index of the node that follows it; the editor hides that
 * index, which starts at -1.
 */
using UnityEngine;

namespace MivoDor.Events
{
    /// <summary>
    /// Input key next node.
    /// </summary>
    public class InputKeyNextNode : BaseData
    {
        [ORKEditorHelp("Input Key", "Select the input key that will be used.", "")]
        [ORKEditorInfo(ORKDataType.InputKey)]
        public int inputKeyID = 0;

        [ORKEditorInfo(hide = true)]
        public int next = -1;

        public InputKeyNextNode()
            : base()
        {
        }
    }
}
