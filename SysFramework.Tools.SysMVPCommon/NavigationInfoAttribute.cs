/*
 * Defines a class-only attribute that stores a name and a parent container as strings, both given
 * to the constructor and changeable later through properties.
 */
namespace SysFramework.Tools.SysMVPCommon
{
    /// <summary>
    /// AllowMultiple is left at its default of false, so a class can carry this attribute at most
    /// once.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class NavigationInfoAttribute : System.Attribute
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string parentcontainer;
        public string ParentContainer
        {
            get { return parentcontainer; }
            set { parentcontainer = value; }
        }

        /// <summary>
        /// Neither argument is checked, so null or empty strings are stored as they are.
        /// </summary>
        public NavigationInfoAttribute(string name, string parentcontainer)
        {
            Name = name;
            ParentContainer = parentcontainer;
        }
    }

}
