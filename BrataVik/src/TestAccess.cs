// The tests set the forms up as the add-in's own code does, through its internal members.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrataVik.Tests")]
