// The tests set up the forms the way the add-in's own code does, through internal members.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrataVik.Tests")]
