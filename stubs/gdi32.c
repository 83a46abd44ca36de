/*
 * 替身：在 Mono（Linux）下代替 Windows 的 gdi32.dll 中的 BitBlt，编译为 libgdi32.so 放在 HXVideoPlayer.exe 旁边，
 * 由 HXVideoPlayer.exe.config 中的 dllmap 指向它（Mono 自带的映射指向 libgdiplus，而其中没有 BitBlt）。
 * 本程序只用 BitBlt 把桌面（屏幕）复制到位图：这里通过 Mono 的嵌入 API 调用
 * System.Drawing.Graphics.FromHdc(hdcDest).CopyFromScreen(...)，由它从 X 服务器读取屏幕内容。
 */
#include "mono_embed.h"

int BitBlt(void *hdcDest, int xDest, int yDest, int width, int height, void *hdcSrc, int xSrc, int ySrc, int rop)
{
    MonoImage *image = mono_image_loaded("System.Drawing");
    MonoClass *klass = image ? mono_class_from_name(image, "System.Drawing", "Graphics") : 0;
    MonoObject *exc = 0, *graphics;
    int size[2] = { width, height };
    void *from_args[1] = { &hdcDest };
    void *copy_args[5] = { &xSrc, &ySrc, &xDest, &yDest, size };

    if (!klass)
        return 0;
    graphics = mono_runtime_invoke(mono_class_get_method_from_name(klass, "FromHdc", 1), 0, from_args, &exc);
    if (!graphics || exc)
        return 0;
    mono_runtime_invoke(mono_class_get_method_from_name(klass, "CopyFromScreen", 5), graphics, copy_args, &exc);
    mono_runtime_invoke(mono_class_get_method_from_name(klass, "Dispose", 0), graphics, 0, 0);
    return !exc;
}
