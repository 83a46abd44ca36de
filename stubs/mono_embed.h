/* user32.c、gdi32.c 共用：两个替身通过 mono-sgen 导出的嵌入 API 调用本进程中的托管代码 */
typedef struct _MonoImage MonoImage;
typedef struct _MonoClass MonoClass;
typedef struct _MonoMethod MonoMethod;
typedef struct _MonoObject MonoObject;
typedef struct _MonoClassField MonoClassField;
typedef struct _MonoVTable MonoVTable;
typedef struct _MonoDomain MonoDomain;

extern MonoImage *mono_image_loaded(const char *name);
extern MonoClass *mono_class_from_name(MonoImage *image, const char *name_space, const char *name);
extern MonoMethod *mono_class_get_method_from_name(MonoClass *klass, const char *name, int param_count);
extern MonoObject *mono_runtime_invoke(MonoMethod *method, void *obj, void **params, MonoObject **exc);
extern void *mono_object_unbox(MonoObject *obj);
extern MonoClassField *mono_class_get_field_from_name(MonoClass *klass, const char *name);
extern MonoDomain *mono_domain_get(void);
extern MonoVTable *mono_class_vtable(MonoDomain *domain, MonoClass *klass);
extern void mono_field_static_get_value(MonoVTable *vtable, MonoClassField *field, void *value);
