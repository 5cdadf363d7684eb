using Act.Framework.Activities;
using Act.Framework.MutableEntities;
using BrataVik.Shared;

namespace BrataVik.ActEngine
{
    /// <summary>
    /// An Act! field offered in a list: shows its display name and carries its descriptor.
    /// </summary>
    public class ActFieldObject
    {
        public ActFieldObject(MutableEntityFieldDescriptor fieldDescriptor, string displayName)
        {
            FieldDescriptor = fieldDescriptor;
            DisplayName = displayName;
        }

        public MutableEntityFieldDescriptor FieldDescriptor { get; }
        public string DisplayName { get; }

        public override string ToString() => DisplayName;
    }

    /// <summary>
    /// The field data of an activity being created, with the test that picks its priority.
    /// </summary>
    public class ActivityState
    {
        public ActivityFieldData FieldData { get; set; }

        public bool MatchesPriority(ActivityPriority priority) => priority.Name == FieldData.Priority;
    }

    public class ProductDto
    {
        public string Name { get; set; }
        public decimal Price { get; set; }

        /// <summary>
        /// The product lists (ContactFieldMapperForm, CreateOppForm) show the name.
        /// </summary>
        public override string ToString() => Name;
    }
}
