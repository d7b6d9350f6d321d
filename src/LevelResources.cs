/*
 * Achievement identifier strings kept as compile-time constants, one per field. Because they are
 * const, callers compile the literal values into their own code, so changing a value here requires
 * recompiling every user.
 */
using UnityEngine; 
public static class LevelResources { 
 public const string  achievement_lush_green_field = "ACHIEVEMENT_ID_LUSH_GREEN_FIELD";
 public const string  achievement_zero_gravity_field = "ACHIEVEMENT_ID_ZERO_GRAVITY_FIELD";
 public const string  achievement_to_n_fro_field = "ACHIEVEMENT_ID_TO_N_FRO_FIELD";
 public const string  achievement_big_post_field = "ACHIEVEMENT_ID_BIG_POST_FIELD";
 public const string  achievement_trampoline_field = "ACHIEVEMENT_ID_TRAMPOLINE_FIELD";
 public const string  achievement_snowy_field = "ACHIEVEMENT_ID_SNOWY_FIELD";

 }
