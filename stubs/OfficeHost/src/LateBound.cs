// Stand-in for COM's late binding (IDispatch): an add-in sees the host's objects through Office
// interfaces it embeds itself (NoPIA). Mono has no type equivalence and the compiler hides embedded
// types, so the host makes at run time a class implementing the add-in's interface that passes each
// call by name to the host object behind it. A class named Host<Interface> stands for Interface.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace OfficeHost
{
    public abstract class LateBound
    {
        private static readonly ModuleBuilder Module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("OfficeHost.LateBound"), AssemblyBuilderAccess.Run).DefineDynamicModule("LateBound");
        private static readonly Dictionary<Type, Type> Types = new Dictionary<Type, Type>();
        private static readonly Dictionary<object, LateBound> Wrappers = new Dictionary<object, LateBound>();

        private object target;

        /// <summary>
        /// The one object that shows the host object to the add-in whose interfaces are in scope.
        /// </summary>
        internal static object Wrap(object target, Assembly scope)
        {
            LateBound wrapper;
            if (!Wrappers.TryGetValue(target, out wrapper))
            {
                Type type = scope.GetType("Microsoft.Office.Core." + target.GetType().Name.Substring("Host".Length), true);
                Type wrapperType;
                if (!Types.TryGetValue(type, out wrapperType))
                    Types.Add(type, wrapperType = Implement(type));

                wrapper = (LateBound)Activator.CreateInstance(wrapperType);
                wrapper.target = target;
                Wrappers.Add(target, wrapper);
            }
            return wrapper;
        }

        /// <summary>
        /// Runs the host member of the same name; a host object it returns is wrapped in turn.
        /// </summary>
        public object Call(MethodBase method, object[] args)
        {
            object result = this.target.GetType().GetMethod(method.Name).Invoke(this.target, args);
            Type type = ((MethodInfo)method).ReturnType;

            if (result == null || type.IsInstanceOfType(result))
                return result;
            return type.IsEnum ? Enum.ToObject(type, result) : Wrap(result, type.Assembly);
        }

        private static Type Implement(Type type)
        {
            TypeBuilder builder = Module.DefineType("LateBound." + type.FullName, TypeAttributes.Public | TypeAttributes.Sealed, typeof(LateBound), new[] { type });
            MethodInfo call = typeof(LateBound).GetMethod("Call");
            MethodInfo getMethod = typeof(MethodBase).GetMethod("GetMethodFromHandle", new[] { typeof(RuntimeMethodHandle), typeof(RuntimeTypeHandle) });

            foreach (MethodInfo method in type.GetInterfaces().Concat(new[] { type }).SelectMany(i => i.GetMethods()))
            {
                Type[] parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
                MethodBuilder member = builder.DefineMethod(method.DeclaringType.Name + "." + method.Name,
                    MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                    method.ReturnType, parameters);
                ILGenerator il = member.GetILGenerator();

                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldtoken, method);
                il.Emit(OpCodes.Ldtoken, method.DeclaringType);
                il.Emit(OpCodes.Call, getMethod);
                il.Emit(OpCodes.Ldc_I4, parameters.Length);
                il.Emit(OpCodes.Newarr, typeof(object));
                for (int i = 0; i < parameters.Length; i++)
                {
                    il.Emit(OpCodes.Dup);
                    il.Emit(OpCodes.Ldc_I4, i);
                    il.Emit(OpCodes.Ldarg, i + 1);
                    if (parameters[i].IsValueType)
                        il.Emit(OpCodes.Box, parameters[i]);
                    il.Emit(OpCodes.Stelem_Ref);
                }
                il.Emit(OpCodes.Call, call);
                if (method.ReturnType == typeof(void))
                    il.Emit(OpCodes.Pop);
                else
                    il.Emit(OpCodes.Unbox_Any, method.ReturnType);
                il.Emit(OpCodes.Ret);

                builder.DefineMethodOverride(member, method);
            }

            return builder.CreateType();
        }
    }
}
