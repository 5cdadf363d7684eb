using System;
using BrataVik.DataStruct;
using BrataVik.Lang;
using CommandType = BrataVik.Shared.Server.CommandType;
using Xunit;

namespace BrataVik.Tests
{
    public class MessageTests
    {
        [Fact]
        public void MessageRoundTrips()
        {
            string json = DataProcessor.SerializeData(DataProcessor.CreateGoToContactObject(new[] { "a", "b" }));
            ActDataObject message = DataProcessor.DeserializeData(json);

            Assert.Equal(CommandType.GoToContactByID, message.Command);
            Assert.Equal(Environment.UserName, message.Username);
            Assert.Equal(new[] { "a", "b" }, message.Args);
        }

        [Fact]
        public void EmptyMessageGivesAnEmptyObject()
        {
            ActDataObject message = DataProcessor.DeserializeData("");
            Assert.Equal(CommandType.None, message.Command);
            Assert.Null(message.Args);
        }

        [Fact]
        public void TextsComeFromTheResource()
        {
            Assert.Equal("Delete License", LangStrings.AboutForm_AboutForm_Load_Delete_License);
            Assert.Equal("Error", LanguageSelector.GetInstance.GetString("CAPTION_ERROR"));
        }
    }
}
