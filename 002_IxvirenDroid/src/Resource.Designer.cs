#pragma warning disable 1591

namespace Ixviren.Droid {
    
    
    /// <summary>
    ///  Fornece referências a recursos compilados que estão incluídos no projeto.
    ///  Essa classe foi gerada automaticamente
    ///  pela ferramenta "Xamarin.Android.Build.Tasks".
    ///  NÃO EDITE ESTE ARQUIVO! Ele será regenerado, se o projeto for compilado, modificado.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.0.93")]
    public partial class Resource {
        
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
#pragma warning restore 1591
