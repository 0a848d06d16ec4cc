using Xunit;

namespace DocMaker.Tests
{
    public class TextTests
    {
        [Fact]
        public void SpaceDeleteRemovesDoubleSpacesAndSpacesBeforePunctuation()
        {
            using (var addIn = new AddIn("<p>Итого  по   разделу , см . выше<sel/></p><p>конец <br/> строки ; абзаца </p>"))
            {
                addIn.Click("btnSpaceDelete");
                Assert.Equal("Итого по разделу, см. выше\rконец\v строки; абзаца\r", addIn.Text);
            }
        }
    }
}
