using System;

namespace LorriRio
{
    /// <summary>
    /// Renders every return but 1011 from its staging, through ClsGALVOVELRendering, into
    /// <InstancePath><FormId>\ next to the instance. Returns the rendered file's name.
    /// </summary>
    class ClsRenderer
    {
        public String FunPriGetRender(int FormId, string InstancePath)
        {
            // The path is joined with backslashes, which Path.GetFileName does not split on under Mono.
            return new ClsGALVOVELRendering().Renderer(FormId, InstancePath.Substring(InstancePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1));
        }
    }
}
